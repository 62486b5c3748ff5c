/*
 * Tests three pistols, each built on Gun() with its counter, trigger, clip and slide objects plus
 * one frame. Each follows the same pattern: insert the magazine and work the slide to chamber, and
 * for the T21 also move the lock, before the trigger fires. Without those steps the trigger clicks
 * Locked. The counter shows the rounds in magazine and chamber over the magazine size, so removing
 * and reinserting a chambered gun's magazine shows 1 and then size + 1. Some tests send
 * unlimitAmmo so that one magazine yields enough shots for the ad.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Session;

// Glock, Heckler and T21.
public class PistolTests
{
    static readonly string Scene = Gun();
    static readonly string Glock = Scene + @"
obj glock_gui_bullets glock_bullets
obj gl_003_trigger parent=Gun gl_triggerscript
obj gl_003_clip_full parent=Gun gl_clip_button_script
obj gl_003_reload_part parent=Gun tag=reload_part_gl gl_reload_script
frame
";
    static readonly string Heckler = Scene + @"
obj hekler_gui_bullets hekler_bullets
obj he_008_clip_full parent=Gun
obj he_008_clip_button parent=Gun he_clip_button
obj he_008_reload_part parent=Gun he_reload_script
obj he_008_trigger parent=Gun he_trigger
set he_008_trigger.he_trigger.fireRate 0.01
frame
";
    /// <summary>
    /// HeShots presses the Heckler trigger n times as separate taps.
    /// </summary>
    static string HeShots(int n) => Times(n, "tap he_008_trigger\n");
    static readonly string T21 = Scene + @"
obj t21_gui_bullets t21_bullets
obj t21_009_empty parent=Gun
obj t21_009_trigger parent=Gun t21_trigger
obj t21_009_lock parent=Gun t21_lock
obj t21_009_clip_full parent=Gun t21_clip_button
obj t21_009_reload_part parent=Gun t21_reload_script
set t21_009_trigger.t21_trigger.fireRate 0.01
frame
";

    [Fact]
    public void GlockLoadedAndChamberedFires()
    {
        var log = Session.Play(Glock + @"
tap gl_003_clip_full
tap gl_003_reload_part
hold gl_003_trigger 0.1
wait 0.3");
        Assert.Contains("Text txt_bullets_num: \"9/9\"", log);
        Assert.Contains("PlayOneShot GUN_FIRE", log);
        // Loading shows 9/9, and one shot drops it to 8/9.
        Assert.Contains("Text txt_bullets_num: \"8/9\"", log);
    }

    [Fact]
    public void GlockTriggerOnlyClicksUntilLoadedAndChambered()
    {
        var log = Session.Play(Glock + @"
hold gl_003_trigger 0.1
tap gl_003_clip_full
hold gl_003_trigger 0.1");
        // Two clicks: one with nothing loaded, and one with a magazine in but no round chambered.
        Assert.Equal(2, Count(log, "PlayOneShot Locked"));
        Assert.DoesNotContain("GUN_FIRE", log);
    }

    [Fact]
    public void GlockCounterKeepsChamberedRoundEjectsOnPullAndAsksForAd()
    {
        var log = Session.Play(Glock + @"
tap gl_003_clip_full
tap gl_003_reload_part
tap gl_003_reload_part
wait 0.3
show txt_bullets_num
send _init unlimitAmmo" + Times(36, "\ntap gl_003_trigger\nwait 0.15") + @"
tap gl_003_clip_full
show txt_bullets_num
tap gl_003_clip_full
show txt_bullets_num");
        // A second slide pull ejects a live round, taking 9/9 to 8/9. After unlimitAmmo, 36 taps
        // reach the ad. The chambered round then gives 1/9 with the magazine out and 10/9 with it
        // back in.
        Assert.Contains("Particles Meci: Emit 1", log);
        Assert.Contains("text \"8/9\"", log);
        Assert.Contains("ShowInterstitial()", log);
        Assert.Contains("text \"1/9\"", log);
        Assert.Contains("text \"10/9\"", log);
    }

    [Fact]
    public void GlockSlideStaysBackAfterLastRoundUntilReleased()
    {
        var log = Session.Play(Glock + @"
tap gl_003_clip_full
tap gl_003_reload_part
" + Times(9, "hold gl_003_trigger 0.1\nwait 0.1\n") + @"show gl_reload_script.gl_reload
tap gl_003_clip_full
tap gl_003_clip_full
tap gl_003_reload_part
hold gl_003_trigger 0.1");
        // After nine shots the slide plays back at speed 4 and stays back with gl_reload true.
        Assert.Contains("CrossFade gl_reload_back (speed 4)", log);
        Assert.Contains("gl_reload_script.gl_reload = true", log);
        var release = log.Substring(log.IndexOf("gl_reload = true"));
        // Between the slide release and the next shot, the slide's normal back animation must not
        // play; the shot then drops the counter to 8/9.
        Assert.DoesNotContain("gl_reload_back (speed 1)", release.Substring(0, release.IndexOf("GUN_FIRE")));
        Assert.Contains("Text txt_bullets_num: \"8/9\"", release);
    }

    [Fact]
    public void HecklerMagazineKeepsChamberedRoundAndAsksForAdAfterFourMagazines()
    {
        const string Mag = "tap he_008_clip_button\ntap he_008_reload_part\n";
        var log = Session.Play(Heckler + Mag + @"tap he_008_clip_button
show txt_bullets_num
tap he_008_clip_button
show txt_bullets_num
" + HeShots(31) + "tap he_008_clip_button\n" + Times(3, Mag + HeShots(30) + "tap he_008_clip_button\n") + "show he_trigger.P");
        // Magazine out shows 1/30, and back in shows 31/30. 31 shots empty it, then three more
        // magazines of 30 give 31 + 90 = 121 shots. Five removals play clip_down, the ad comes
        // only after the fifth, and P resets to 0.
        Assert.Contains("text \"1/30\"", log);
        Assert.Contains("text \"31/30\"", log);
        Assert.Equal(121, Count(log, "PlayOneShot GunShot"));
        Assert.Equal(1, Count(log, "ShowInterstitial()"));
        InOrder(log, "Play he_clip_down", "Play he_clip_down", "Play he_clip_down", "Play he_clip_down", "Play he_clip_down", "ShowInterstitial()");
        Assert.Contains("he_trigger.P = 0", log);
    }

    [Fact]
    public void HecklerHandleChambersWithMagazineAndThrowsOutLiveRound()
    {
        var log = Session.Play(Heckler + @"
tap he_008_reload_part
tap he_008_clip_button
tap he_008_reload_part
tap he_008_reload_part
show he_reload_script.he_OnceReloaded");
        // A first pull without a magazine only cycles the slide. With a magazine in it shows
        // 30/30, and another pull throws out one live round for 29/30 and leaves OnceReloaded set.
        InOrder(log, "Play he_reload_part_back", "Play he_reload_part_fwd", "\"30/30\"", "Play he_reload_part_back");
        Assert.Equal(1, Count(log, "Particles Meci: Emit 1"));
        Assert.Contains("Text txt_bullets_num: \"29/30\"", log);
        Assert.Contains("he_OnceReloaded = true", log);
    }

    [Fact]
    public void HecklerTriggerFiresOneShotAPressDownToEmptyThenClicks()
    {
        var log = Session.Play(Heckler + @"
tap he_008_clip_button
tap he_008_reload_part
hold he_008_trigger 0.3
" + HeShots(30));
        // The 0.3 s hold fires only one shot, so the 30 taps fire the other 29 and the last tap
        // clicks. Each shot emits one Caure particle.
        Assert.Equal(30, Count(log, "PlayOneShot GunShot"));
        Assert.Equal(30, Count(log, "Particles Caure: Emit 1"));
        InOrder(log, "Particles eff_pucaj: Play", "Play he_recoil_back", "\"29/30\"", "Play he_recoil_fwd", "\"0/30\"", "PlayOneShot Locked");
    }

    [Fact]
    public void T21LoadedChamberedAndUnlockedFires()
    {
        var log = Session.Play(T21 + @"
tap t21_009_clip_full
tap t21_009_reload_part
tap t21_009_lock
hold t21_009_trigger 0.1
wait 0.3");
        // Loading shows 30/30; the shot plays the slide forward and drops the counter to 29/30.
        Assert.Contains("Text txt_bullets_num: \"30/30\"", log);
        Assert.Contains("Particles eff_pucaj: Play", log);
        Assert.Contains("Play t21_reload_part_fwd", log);
        Assert.Contains("Text txt_bullets_num: \"29/30\"", log);
    }

    [Fact]
    public void T21SelectorLockedRefusesSemiOncePerPressAutoRepeats()
    {
        var log = Session.Play(T21 + @"
tap t21_009_clip_full
tap t21_009_reload_part
hold t21_009_trigger 0.1
tap t21_009_lock
hold t21_009_trigger 0.35
tap t21_009_lock
hold t21_009_trigger 0.05
tap t21_009_lock
tap t21_009_lock
hold t21_009_trigger 0.1
show txt_bullets_num");
        // Across the four holds the log has two clicks and four muzzle flashes, and the counter
        // ends at 30 - 4 = 26/30. Moving the lock passes through the semi-locked mode.
        Assert.Contains("Play t21_mode_semi-locked", log);
        Assert.Equal(2, Count(log, "PlayOneShot Locked"));
        Assert.Equal(4, Count(log, "Particles eff_pucaj: Play"));
        Assert.Contains("text \"26/30\"", log);
    }

    [Fact]
    public void T21MagazineOutKeepsChamberedRoundAndAsksForAd()
    {
        var log = Session.Play(T21 + @"
tap t21_009_clip_full
tap t21_009_reload_part
send _init unlimitAmmo
tap t21_009_lock
tap t21_009_lock
hold t21_009_trigger 2.1
tap t21_009_clip_full
show t21_trigger.P
tap t21_009_clip_full
show txt_bullets_num");
        // Two lock taps reach the repeating mode. With unlimitAmmo, the 2.1 s hold fires enough
        // for the ad on removal and P resets. The kept round then shows 1/30, and 31/30 once the
        // magazine is back in.
        Assert.Contains("ShowInterstitial()", log);
        Assert.Contains("t21_trigger.P = 0", log);
        Assert.Contains("Text txt_bullets_num: \"1/30\"", log);
        Assert.Contains("text \"31/30\"", log);
    }
}
