/*
 * Drives a Beretta scene through Session.Play and checks the returned log text for the pistol's
 * sounds, animations and round counter. Every test starts from Scene, which is the Beretta()
 * object set plus one frame. It then chains taps on the clip, the slide and the lock with Shot, a
 * 0.1 s trigger hold followed by a 0.3 s wait. The clip tap must come before the slide tap, and
 * firing also needs the lock tap; the tests check the gun's behaviour both before and after those
 * steps.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Session;

public class BerettaTests
{
    static readonly string Scene = Beretta() + "frame\n";
    const string Shot = "hold be_004_trigger 0.1\nwait 0.3\n";

    [Fact]
    public void SafetyOnOnlyClicksAndSafetyOffFires()
    {
        var log = Session.Play(Scene + "tap be_004_clip_full\ntap be_004_reload_part\n" + Shot + "tap be_004_lock\n" + Shot);
        // The log is split at the lock animation: everything before it must hold the dry click and
        // no shot, and everything after it must hold a real shot.
        int up = log.IndexOf("Play be_lock_up");
        Assert.Contains("PlayOneShot Locked", log.Substring(0, up));
        Assert.DoesNotContain("GUN_FIRE", log.Substring(0, up));
        Assert.Contains("PlayOneShot GUN_FIRE", log.Substring(up));
    }

    [Fact]
    public void HammerCocksAndDecocksByTap()
    {
        // Two taps on the hammer play one clip forward at speed 1 and then in reverse at speed -1,
        // with a cock sound each time.
        var log = Session.Play(Scene + "tap be_004_back_trigger\ntap be_004_back_trigger");
        Assert.Contains("CrossFade be_back_trigger_back (speed 1)", log);
        Assert.Contains("CrossFade be_back_trigger_back (speed -1)", log);
        Assert.Equal(2, Count(log, "PlayOneShot GUN_COCK"));
    }

    [Fact]
    public void MagazineOutKeepsTheChamberedRound()
    {
        var log = Session.Play(Scene + "tap be_004_clip_full\ntap be_004_reload_part\ntap be_004_clip_full\ntap be_004_clip_full");
        Assert.Contains("Play be_clip_down", log);
        var texts = Regex.Matches(log, "txt_bullets_num: \"(.*?)\"").Select(m => m.Groups[1].Value).ToList();
        // The captured list must equal these four exactly, so any extra counter update fails the
        // test. Loading shows 9/9, and pulling the magazine out of the chambered pistol leaves
        // 1/9. Putting it back adds the chambered round: 9 + 1 = 10/9.
        Assert.Equal(new[] { "0/9", "9/9", "1/9", "10/9" }, texts);
    }

    [Fact]
    public void SlideChambersThenEjectsALiveRound()
    {
        var log = Session.Play(Scene + "tap be_004_clip_full\ntap be_004_reload_part\nshow txt_bullets_num\ntap be_004_reload_part\nwait 0.3");
        Assert.Contains("text \"9/9\"", log);
        Assert.Contains("Particles Meci: Emit 1", log);
        Assert.Contains("Text txt_bullets_num: \"8/9\"", log);
    }

    [Fact]
    public void LoadedChamberedAndUnlockedBerettaFiresToEmpty()
    {
        var log = Session.Play(Scene + "tap be_004_clip_full\ntap be_004_reload_part\ntap be_004_lock\n" + Times(10, Shot));
        // Ten presses give only nine shots: the magazine's nine rounds run out, and the press
        // after the last GUN_FIRE only clicks Locked.
        Assert.Equal(9, Count(log, "PlayOneShot GUN_FIRE"));
        Assert.Contains("Text txt_bullets_num: \"0/9\"", log);
        Assert.Contains("PlayOneShot Locked", log.Substring(log.LastIndexOf("GUN_FIRE")));
    }

    [Fact]
    public void AdAfterFourMagazinesWhenTheMagazineIsRemoved()
    {
        // One magazine cycle is insert, chamber, nine shots and remove. Three cycles give 27 shots
        // and no ad. Four cycles give 4 × 9 = 36 shots, the ad call, and the trigger's P counter
        // back at 0.
        string mag = "tap be_004_clip_full\ntap be_004_reload_part\n" + Times(9, Shot) + "tap be_004_clip_full\n";
        var three = Session.Play(Scene + "tap be_004_lock\n" + Times(3, mag));
        Assert.DoesNotContain("ShowInterstitial", three);
        var four = Session.Play(Scene + "tap be_004_lock\n" + Times(4, mag) + "show be_trigger.P");
        Assert.Equal(36, Count(four, "PlayOneShot GUN_FIRE"));
        Assert.Contains("Android com.unity3d.player.UnityPlayer.currentActivity.ShowInterstitial()", four);
        Assert.Contains("be_trigger.P = 0", four);
    }
}
