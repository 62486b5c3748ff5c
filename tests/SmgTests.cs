/*
 * Builds MP7 and Uzi scenes on the text returned by Gun(), parents each part to Gun and sets each
 * trigger's fireRate to 0.01, then plays action scripts through Session.Play and checks the log.
 * Mp7Ready and UziReady are the three taps that make each gun ready: magazine in, handle worked,
 * lock tapped once. Counters read rounds over capacity, 30 or 32, and include the chambered round,
 * as 1/30 and 1/32 after the magazine comes out show.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Session;

// MP7 and Uzi, each with its ad after four magazines of shots.
public class SmgTests
{
    /// <summary>
    /// static readonly rather than const because the value comes from a method call; Mp7 and Uzi
    /// read it during static initialization, which runs in textual order, so it must stay declared
    /// above them.
    /// </summary>
    static readonly string Scene = Gun();
    static readonly string Mp7 = Scene + @"obj mp7_gui_bullets mp7_bullets
obj mp_012_trigger parent=Gun mp_trigger
set mp_012_trigger.mp_trigger.fireRate 0.01
obj mp_012_lock parent=Gun mp_lock
obj mp_012_clip_full parent=Gun mp_clip_script
obj mp_012_reload_part parent=Gun mp_reload
obj mp_012_reload_part_panel parent=Gun
obj mp_012_empty parent=Gun
obj mp_012_gunstock parent=Gun mp_gunstock
obj mp_012_handle parent=Gun mp_handle
";
    static readonly string Uzi = Scene + @"obj uzi_gui_bullets uzi_bullets
obj Telo parent=Gun
obj uz_005_trigger parent=Gun uz_trigger
set uz_005_trigger.uz_trigger.fireRate 0.01
obj uz_005_lock parent=Gun uz_lock
obj uz_005_clip_button parent=Gun uz_clip_button
obj uz_005_clip_full parent=Gun
obj uz_005_reloading_button parent=Gun uz_reload_script
obj uz_005_reloading_panel parent=Gun
";
    /// <summary>
    /// Magazine in, handle worked to chamber, one lock tap, which the selector test shows moves
    /// locked to semi.
    /// </summary>
    const string Mp7Ready = "tap mp_012_clip_full\ntap mp_012_reload_part\ntap mp_012_lock\n";
    const string UziReady = "tap uz_005_clip_button\ntap uz_005_reloading_button\ntap uz_005_lock\n";


    [Fact]
    public void Mp7MagazineFillsTheCounterAndOutKeepsTheChamberedRound()
    {
        // The magazine alone reads 30/30; after the handle chambers a round, taking the magazine
        // out plays mp_clip_down and leaves 1/30.
        var log = Session.Play(Mp7 + "tap mp_012_clip_full\nshow txt_bullets_num\ntap mp_012_reload_part\ntap mp_012_clip_full\nshow txt_bullets_num");
        Assert.Contains("text \"30/30\"", log);
        Assert.Contains("Play mp_clip_down", log);
        Assert.Contains("text \"1/30\"", log);
    }

    [Fact]
    public void Mp7FiresOnlyAfterTheHandleIsWorked()
    {
        // The lock is tapped but the handle is not worked, so the pull clicks and the count stays
        // 30/30; after the handle, one pull gives 29/30 and the only muzzle flash.
        var log = Session.Play(Mp7 + "tap mp_012_clip_full\ntap mp_012_lock\nhold mp_012_trigger 0.1\nshow txt_bullets_num\n"
            + "tap mp_012_reload_part\nhold mp_012_trigger 0.1\nshow txt_bullets_num");
        Assert.Contains("PlayOneShot Locked", log);
        Assert.Contains("text \"30/30\"", log);
        Assert.Contains("text \"29/30\"", log);
        Assert.Equal(1, Count(log, "Particles eff_pucaj: Play"));
    }

    [Fact]
    public void Mp7SelectorGoesRoundAndSemiFiresOncePerPull()
    {
        // Ready leaves semi, so the 0.3 s and 0.1 s holds fire one round each, 28/30 and never
        // 27/30; three taps then go semi to auto, auto to semi, semi to locked, and the last pull
        // must click after that clip.
        var log = Session.Play(Mp7 + Mp7Ready + "hold mp_012_trigger 0.3\nhold mp_012_trigger 0.1\nshow txt_bullets_num\n"
            + "tap mp_012_lock\ntap mp_012_lock\ntap mp_012_lock\nhold mp_012_trigger 0.1\nshow txt_bullets_num");
        Assert.Contains("text \"28/30\"", log);
        Assert.DoesNotContain("27/30", log);
        Assert.True(log.LastIndexOf("PlayOneShot Locked") > log.IndexOf("Play mp_mode_semi-locked"));
        foreach (var clip in new[] { "locked-semi", "semi-auto", "auto-semi", "semi-locked" })
            Assert.Contains("Play mp_mode_" + clip, log);
    }

    [Fact]
    public void Mp7AutoFiresToEmptyThenClicks()
    {
        // One extra tap moves semi to auto; the 1 s hold must fire all 30, then a further pull
        // clicks on 0/30.
        var log = Session.Play(Mp7 + Mp7Ready + "tap mp_012_lock\nhold mp_012_trigger 1\nshow txt_bullets_num\nhold mp_012_trigger 0.1");
        Assert.Equal(30, Count(log, "Particles eff_pucaj: Play"));
        Assert.Contains("text \"0/30\"", log);
        Assert.True(log.LastIndexOf("PlayOneShot Locked") > log.IndexOf("text \"0/30\""));
    }

    [Fact]
    public void Mp7StockFoldsAndHandleFlips()
    {
        var log = Session.Play(Mp7 + "tap mp_012_gunstock\ntap mp_012_gunstock\ntap mp_012_handle\ntap mp_012_handle");
        Assert.Contains("Play mp_gunstock_closed", log);
        Assert.Contains("Play mp_handle_closed", log);
        Assert.Contains("Play mp_handle_open", log);
    }

    [Fact]
    public void Mp7AsksForTheAdWhenTheFourthMagazineComesOut()
    {
        // Two lock taps set auto; each of four cycles loads, chambers, fires for 0.6 s and pulls
        // the magazine, and the ad must come after the last mp_clip_down.
        var log = Session.Play(Mp7 + "tap mp_012_lock\ntap mp_012_lock\n"
            + Times(4, "tap mp_012_clip_full\ntap mp_012_reload_part\nhold mp_012_trigger 0.6\ntap mp_012_clip_full\n"));
        Assert.Equal(1, Count(log, "ShowInterstitial"));
        Assert.True(log.IndexOf("ShowInterstitial") > log.LastIndexOf("Play mp_clip_down"));
    }

    [Fact]
    public void UziMagazineFillsTheCounterAndOutKeepsTheChamberedRound()
    {
        var log = Session.Play(Uzi + "tap uz_005_clip_button\nshow txt_bullets_num\ntap uz_005_reloading_button\ntap uz_005_clip_button\nshow txt_bullets_num");
        Assert.Contains("text \"32/32\"", log);
        Assert.Contains("Play uz_clip_down", log);
        Assert.Contains("text \"1/32\"", log);
    }

    [Fact]
    public void UziHandleChambersOnlyWithTheMagazineInAndLaterPullsEjectARound()
    {
        // The handle with no magazine chambers nothing, so the pull clicks and no muzzle flash
        // appears; with the magazine in the handle gives 32/32, and a second stroke throws a round
        // out (Meci emit, Bull_Fall within 0.6 s), leaving 31/32.
        var log = Session.Play(Uzi + "tap uz_005_reloading_button\ntap uz_005_lock\nhold uz_005_trigger 0.1\n"
            + "tap uz_005_clip_button\ntap uz_005_reloading_button\nshow txt_bullets_num\ntap uz_005_reloading_button\nshow txt_bullets_num\nwait 0.6");
        Assert.Contains("PlayOneShot Locked", log);
        Assert.DoesNotContain("eff_pucaj", log);
        Assert.Contains("text \"32/32\"", log);
        Assert.Contains("text \"31/32\"", log);
        Assert.Contains("Particles Meci: Emit 1", log);
        Assert.Contains("PlayOneShot Bull_Fall", log);
    }

    [Fact]
    public void UziSafetyBlocksTheShotUntilTappedOff()
    {
        // The pull with the safety on clicks; with it off, a 0.02 s hold must give exactly one
        // shot, 31/32 and never 30/32.
        var log = Session.Play(Uzi + "tap uz_005_clip_button\ntap uz_005_reloading_button\nhold uz_005_trigger 0.1\n"
            + "tap uz_005_lock\nhold uz_005_trigger 0.02\ntap uz_005_lock\nshow txt_bullets_num");
        Assert.Contains("PlayOneShot Locked", log);
        Assert.Contains("Play uz_unlocked", log);
        Assert.Contains("Play uz_locked", log);
        Assert.Equal(1, Count(log, "Particles eff_pucaj: Play"));
        Assert.Contains("text \"31/32\"", log);
        Assert.DoesNotContain("30/32", log);
    }

    [Fact]
    public void UziFiresToEmptyThenClicks()
    {
        // The 1 s hold must fire all 32, then a further pull clicks on 0/32.
        var log = Session.Play(Uzi + UziReady + "hold uz_005_trigger 1\nshow txt_bullets_num\nhold uz_005_trigger 0.1");
        Assert.Equal(32, Count(log, "Particles eff_pucaj: Play"));
        Assert.Contains("text \"0/32\"", log);
        Assert.True(log.LastIndexOf("PlayOneShot Locked") > log.IndexOf("text \"0/32\""));
    }

    [Fact]
    public void UziAsksForTheAdWhenTheFourthMagazineComesOut()
    {
        // One lock tap takes the Uzi off safety, against two for the MP7's auto; after four load,
        // chamber, fire and unload cycles the ad must follow the last uz_clip_down.
        var log = Session.Play(Uzi + "tap uz_005_lock\n"
            + Times(4, "tap uz_005_clip_button\ntap uz_005_reloading_button\nhold uz_005_trigger 0.6\ntap uz_005_clip_button\n"));
        Assert.Equal(1, Count(log, "ShowInterstitial"));
        Assert.True(log.IndexOf("ShowInterstitial") > log.LastIndexOf("Play uz_clip_down"));
    }
}
