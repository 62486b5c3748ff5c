/*
 * Builds one scene script per gun on a common base and plays action scripts through Session.Play,
 * checking the log with Count and Contains. Each gun scene adds its GUI counter, parts parented to
 * the gun and a bullet prototype that a set line hands to the trigger. Lever and Pump are one full
 * stroke each, as two taps on the reload part; WnShell and SpShell are one shell tap followed by a
 * wait of 0.2 s or 1.1 s. Tests chain these pieces with Times to reach a full tube or the ad
 * threshold.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Session;

// Winchester and Spas, each with its ad after its number of shots.
public class ShotgunRifleTests
{
    const string Scene = @"
obj _init main_init
obj MasterParent shakeRotate
obj MasterParent_drag
obj txt_bullets_num Text
obj Caure
obj Meci
obj BulletSprite
";
    /// <summary>
    /// The set line puts wn_015_bullet into the trigger's field of the same name; Spas does the
    /// same for sp_010_bullet.
    /// </summary>
    const string Winchester = Scene + @"obj winch_gui_bullets winchester_bullets
obj Winchester parent=MasterParent
obj eff_pucaj parent=Winchester
obj SniperC parent=Winchester
obj wn_015_trigger parent=Winchester wn_trigger
obj wn_015_back_trigger parent=Winchester wn_back_trigger
obj wn_015_reload_part_main parent=Winchester wn_reload_part
obj wn_015_reload_part_1 parent=Winchester
obj wn_015_reload_part_2 parent=Winchester
obj wn_015_bullet wn_bullet
set wn_015_trigger.wn_trigger.wn_015_bullet wn_015_bullet
";
    const string Spas = Scene + @"obj spas_gui_bullets spas_bullets
obj Metak11
obj Caura11
obj Spas parent=MasterParent
obj eff_pucaj parent=Spas
obj sp_010_trigger parent=Spas sp_trigger
obj sp_010_lock parent=Spas sp_lock
obj sp_010_reload_part_right parent=Spas sp_reload_right_script
obj sp_010_reload_part_left parent=Spas sp_reload_left_script
obj clip parent=Spas sp_clip_button
obj sp_010_bullet sp_bullet
set sp_010_trigger.sp_trigger.sp_010_bullet sp_010_bullet
";
    const string Lever = "tap wn_015_reload_part_main\ntap wn_015_reload_part_main\n";
    const string Pump = "tap sp_010_reload_part_right\ntap sp_010_reload_part_right\n";

    const string WnShell = "tap wn_015_bullet(Clone)\nwait 0.2\n", SpShell = "tap sp_010_bullet(Clone)\nwait 1.1\n";


    [Fact]
    public void WinchesterTakesFiveShellsThenOneMoreOnceChambered()
    {
        // Eight taps in all: five fill 5/5, the sixth is refused, the lever chambers a round so
        // the seventh goes in as 6/5 and the eighth is refused, hence exactly six load animations.
        var log = Session.Play(Winchester + Times(6, WnShell) + "show txt_bullets_num\n" + Lever
            + Times(2, WnShell) + "show txt_bullets_num");
        Assert.Equal(6, Count(log, "Play wn_bullet_anim"));
        Assert.Contains("text \"5/5\"", log);
        Assert.Contains("text \"6/5\"", log);
    }

    [Fact]
    public void WinchesterShellCloneComesBackAfterItsClipEnds()
    {
        // After UnistiME and 1.5 s the clone must have been destroyed and instantiated twice in
        // all, and be active again.
        var log = Session.Play(Winchester + "send wn_015_bullet(Clone) UnistiME\nwait 1.5\nshow wn_015_bullet(Clone)");
        Assert.Contains("Destroy wn_015_bullet(Clone)", log);
        Assert.Equal(2, Count(log, "Instantiate wn_015_bullet(Clone)"));
        Assert.Contains("wn_015_bullet(Clone): active True", log);
    }

    [Fact]
    public void WinchesterLeverCocksChambersAndEjectsTheSpentShell()
    {
        // Two shells, a stroke, one shot, then a second stroke must play the back animation, cock
        // the hammer, fire the SniperC particles and, within 1.2 s, the falling-shell sound.
        var log = Session.Play(Winchester + Times(2, WnShell) + Lever + "hold wn_015_trigger 0.1\n" + Lever + "wait 1.2");
        Assert.Contains("Play wn_reload_part_main_back", log);
        Assert.Contains("Animation wn_015_back_trigger: Play wn_back_trigger_pull_up", log);
        Assert.Contains("Particles SniperC: Play", log);
        Assert.Contains("PlayOneShot Shells_falls", log);
    }

    [Fact]
    public void WinchesterHammerCocksAndDecocks()
    {
        // Two taps give pull-up then pull-off, with the cock sound on both.
        var log = Session.Play(Winchester + "tap wn_015_back_trigger\ntap wn_015_back_trigger");
        Assert.Contains("Play wn_back_trigger_pull_up", log);
        Assert.Contains("Play wn_back_trigger_pull_off", log);
        Assert.Equal(2, Count(log, "PlayOneShot GUN_COCK"));
    }

    [Fact]
    public void WinchesterFiresOncePerLeverStroke()
    {
        // The pull before any stroke clicks; after a stroke the first pull fires (1/5) and the
        // second clicks; another stroke and pull gives 0/5, so two shots and at least two Locked
        // clicks.
        var log = Session.Play(Winchester + Times(2, WnShell) + "hold wn_015_trigger 0.1\n" + Lever
            + "hold wn_015_trigger 0.1\nhold wn_015_trigger 0.1\nshow txt_bullets_num\n" + Lever + "hold wn_015_trigger 0.1\nshow txt_bullets_num");
        Assert.Equal(2, Count(log, "PlayOneShot GunShot"));
        Assert.Contains("text \"1/5\"", log);
        Assert.Contains("text \"0/5\"", log);
        Assert.True(Count(log, "PlayOneShot Locked") >= 2);
    }

    [Fact]
    public void WinchesterAsksForTheAdOnTheLeverAfterTwentyShots()
    {
        // Each tube is five shells then five stroke-and-pull pairs, five shots, so four tubes give
        // 20; the ad must follow the logged P reading of 20, landing on the extra Lever, and a
        // reading of 0 must also appear.
        var tube = Times(5, WnShell) + Times(5, Lever + "hold wn_015_trigger 0.2\n");
        var log = Session.Play(Winchester + Times(4, tube) + "show wn_trigger.P\n" + Lever + "show wn_trigger.P");
        Assert.Equal(20, Count(log, "PlayOneShot GunShot"));
        Assert.Equal(1, Count(log, "ShowInterstitial"));
        Assert.True(log.IndexOf("ShowInterstitial") > log.IndexOf("wn_trigger.P = 20"));
        Assert.Contains("wn_trigger.P = 0", log);
    }

    [Fact]
    public void SpasShellsGoInOneAtATimeUntilTheTubeIsFull()
    {
        // Ten taps in all, one bare and nine with waits, yet only eight load animations because
        // the tube stops at 8/8, and one shake prompt for the whole fill.
        var log = Session.Play(Spas + "tap sp_010_bullet(Clone)\n" + Times(9, SpShell) + "show txt_bullets_num");
        Assert.Equal(8, Count(log, "Play sp_bullet_anim"));
        Assert.Contains("text \"8/8\"", log);
        Assert.Equal(1, Count(log, "Instantiate ShakeShotgun(Clone)"));
    }

    [Fact]
    public void SpasPumpWorksByTapAndByShake()
    {
        // One tap on the pump, then a z acceleration of 3 for one frame, must count as a shake and
        // drive the pump back at speed -0.8; safety off and a pull then fire the chambered shell,
        // leaving 0/8.
        var log = Session.Play(Spas + "tap sp_010_bullet(Clone)\nwait 1.1\ntap sp_010_reload_part_right\naccel 0 0 3\nframe\naccel 0 0 0\nwait 0.3\n"
            + "tap sp_010_lock\nhold sp_010_trigger 0.1\nshow txt_bullets_num");
        Assert.Contains("Log Shake event detected", log);
        Assert.Contains("Play sp_reload_part_right_back (speed -0.8)", log);
        Assert.Contains("PlayOneShot GunShot", log);
        Assert.Contains("text \"0/8\"", log);
    }

    [Fact]
    public void SpasLoadingGateOpenBlocksTheShotAndClosesAgain()
    {
        // With the gate swiped down and a round chambered the pull is refused and the count stays
        // 2/8; once the gate is swiped up (speed -1) the pull fires, giving 1/8.
        var log = Session.Play(Spas + Times(2, SpShell) + Pump + "tap sp_010_lock\nswipe clip 0 -100\nwait 0.3\nswipe clip 100 0\n"
            + "hold sp_010_trigger 0.1\nshow txt_bullets_num\nswipe clip 0 100\nwait 0.3\nhold sp_010_trigger 0.1\nshow txt_bullets_num");
        Assert.Contains("Animation clip: Play gateDown (speed 1)", log);
        Assert.Contains("PlayOneShot cant", log);
        Assert.Contains("PlayOneShot Locked", log);
        Assert.Contains("text \"2/8\"", log);
        Assert.Contains("Animation clip: Play gateDown (speed -1)", log);
        Assert.Contains("text \"1/8\"", log);
    }

    [Fact] // a swipe refused while a drag loader animates leaves the gate working
    public void SpasGateWorksAfterASwipeRefusedDuringADragLoad()
    {
        // Brings in the drag loader pieces so a Granata load is under way at the first up swipe;
        // the second, 2 s later, is the one that must play gateDown at speed -1.
        var log = Session.Play(Spas + "obj gui_bullets bulletsNo\nset gui_bullets.bulletsNo.brojMetkova 2\nobj rel_button gizmoShotgun\nobj cev tag=cev\nobj Granata DragObject\n"
            + "swipe clip 0 -100\nwait 0.3\nenter Granata cev\ndrag Granata 1 1\nswipe clip 0 100\nwait 2\nswipe clip 0 100");
        Assert.Contains("Animation clip: Play gateDown (speed -1)", log);
    }

    [Fact]
    public void SpasSafetyBlocksTheShotUntilTappedOff()
    {
        // The pull with the safety on clicks and keeps 1/8; tapping the lock off lets one shot
        // through, and the last tap relocks it, so exactly one GunShot.
        var log = Session.Play(Spas + SpShell + Pump + "hold sp_010_trigger 0.1\nshow txt_bullets_num\n"
            + "tap sp_010_lock\nhold sp_010_trigger 0.1\ntap sp_010_lock");
        Assert.Contains("PlayOneShot Locked", log);
        Assert.Contains("text \"1/8\"", log);
        Assert.Contains("Play sp_unlocked", log);
        Assert.Contains("Play sp_locked", log);
        Assert.Equal(1, Count(log, "PlayOneShot GunShot"));
    }

    [Fact]
    public void SpasFiresOncePerPumpAndThePumpEjectsTheShell()
    {
        // Two shells and a stroke, then two pulls give one shot (1/8); a second stroke and pull
        // give 0/8, and the 1.2 s wait leaves room for the Caure emit and falling-shell sound.
        var log = Session.Play(Spas + Times(2, SpShell) + Pump + "tap sp_010_lock\nhold sp_010_trigger 0.1\nhold sp_010_trigger 0.1\n"
            + "show txt_bullets_num\n" + Pump + "hold sp_010_trigger 0.1\nshow txt_bullets_num\nwait 1.2");
        Assert.Equal(2, Count(log, "PlayOneShot GunShot"));
        Assert.Contains("text \"1/8\"", log);
        Assert.Contains("text \"0/8\"", log);
        Assert.Contains("Particles Caure: Emit 1", log);
        Assert.Contains("PlayOneShot Shells_falls", log);
    }

    [Fact]
    public void SpasLeftGripSlidesBackAndForward()
    {
        // One tap is enough for both the back and the forward clip.
        var log = Session.Play(Spas + "tap sp_010_reload_part_left");
        Assert.Contains("Play sp_reload_part_left_back", log);
        Assert.Contains("Play sp_reload_part_left_fwd", log);
    }

    [Fact] // the gate's own ad (32 shots) is not reached: the pump asks at 10 and restarts the count
    public void SpasAsksForTheAdOnThePumpAfterTenShots()
    {
        // Each round is five shells and five pump-and-pull pairs, five shots, so two rounds give
        // ten; the safety is tapped off once up front, and the ad must follow the reading of 10,
        // on the extra pump tap.
        var round = Times(5, SpShell) + Times(5, Pump + "hold sp_010_trigger 0.2\n");
        var log = Session.Play(Spas + "tap sp_010_lock\n" + round + round + "show sp_trigger.P\ntap sp_010_reload_part_right\nshow sp_trigger.P\n");
        Assert.Equal(10, Count(log, "PlayOneShot GunShot"));
        Assert.Equal(1, Count(log, "ShowInterstitial"));
        Assert.True(log.IndexOf("ShowInterstitial") > log.IndexOf("sp_trigger.P = 10"));
        Assert.Contains("sp_trigger.P = 0", log);
    }
}
