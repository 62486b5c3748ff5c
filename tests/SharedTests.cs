/*
 * Covers behaviour shared across scenes: MasterParent's tilt and mirror, the build toggle, the
 * settings sent to main_init, the panel toggle, the store link, and text lookup through
 * TextManager and language files. Each test plays its own script through Session.Play, mostly on
 * the small Scene of init object, MasterParent and counter, and checks the trace. Ready and Shots
 * supply the Beretta's magazine, reload and lock taps and its evenly spaced trigger taps.
 */
using System.IO;
using System.Linq;
using Xunit;

public class SharedTests
{
    const string Scene = @"
obj _init main_init
obj MasterParent shakeRotate
obj txt_bullets_num Text
";
    /// <summary>
    /// Magazine in, reload part tapped, then the lock, so the Beretta is ready to fire.
    /// </summary>
    const string Ready = "\ntap be_004_clip_full\ntap be_004_reload_part\ntap be_004_lock\n";

    static string Shots(int n) => string.Concat(Enumerable.Repeat("tap be_004_trigger\nwait 0.2\n", n));

    [Fact] // MasterParent eases toward shakeRotate.rotate; mirror (read at Start) turns it the other way
    public void GunEasesTowardTheTiltAndTheOtherWayWhenMirrored()
    {
        const string tilt = "obj MasterParent shakeRotate\nset shakeRotate.rotate 10\nwait 0.3\nshow MasterParent";
        Assert.Contains("rotation (0.00, 0.00, 10.00)", Session.Play("obj _init main_init\n" + tilt));
        // checkKontrole 3 comes before the tilt, and the same 10 degrees then lands at 350, that
        // is -10 modulo 360.
        Assert.Contains("rotation (0.00, 0.00, 350.00)", Session.Play("obj _init main_init\nsend _init checkKontrole 3\n" + tilt));
    }

    [Fact] // build_btn flips buildPressed and has the weapon play its builders; a press meanwhile is refused
    public void BuildToggleRunsTheBombsBuildersAndIsRefusedWhileTheyMove()
    {
        // Three presses. The first starts the builders, and 0.5 s later the toggle reads
        // non-interactive. The second comes while the builders still move and is refused, so
        // buildPressed reads true only from the first. The third, 1 s later, turns buildPressed
        // back to false with the reverse sound.
        var log = Session.Play(Scene + @"
obj build_btn Toggle
obj Rucka
obj Gauge
obj Struja
obj Bomb parent=MasterParent bombPin
set _init.main_init.oruzje Bomb
wait 1
send _init build_btn
wait 0.5
show build_btn.Toggle.interactable
send _init build_btn
wait 1
show main_init.buildPressed
send _init build_btn
wait 1.5
show main_init.buildPressed");
        Assert.Contains("Animation buildGO1: Play BuldGO1_intro (speed 1)", log);
        Assert.Contains("Sound Bomb: PlayOneShot buildGO2Snd", log);
        Assert.Contains("build_btn.Toggle.interactable = false", log);
        Assert.Contains("main_init.buildPressed = true", log);
        Assert.Contains("Sound Bomb: PlayOneShot buildGORevSnd2", log);
        // EndsWith requires the false reading to be the last line of the trace.
        Assert.EndsWith("main_init.buildPressed = false", log.TrimEnd());
    }

    [Fact] // unlimited ammo, slow motion (time scale, sound pitch), split view
    public void SettingsReachTheGuns()
    {
        // The settings are sent before the gun is readied. With unlimited ammo, two shots still
        // leave 9/9. The time scale and sound pitch read 0.4, and split view activates SplitGO.
        var log = Session.Play(Session.Beretta() + @"
obj PanelUp PanelUp
obj PanelDown
obj SplitGO inactive
obj Shake parent=Gun gunshake
set Shake.gunshake.SplitGO SplitGO
send _init unlimitAmmo
send _init checkKontrole 2
send _init checkKontrole 10" + Ready + Shots(2) + @"
show txt_bullets_num
show Time.timeScale
show PanelDown.AudioSource.pitch");
        Assert.Contains("Sound be_004_trigger: PlayOneShot GUN_FIRE", log);
        Assert.Contains("text \"9/9\"", log);
        Assert.Contains("Time.timeScale = 0.4", log);
        Assert.Contains("PanelDown.AudioSource.pitch = 0.4", log);
        Assert.Contains("SetActive SplitGO True", log);
    }

    [Fact] // slow motion chosen before holds when a scene starts after the way back to the menu
    public void SlowMotionHoldsInTheNextSceneAfterTheMenu()
    {
        // Slow motion is chosen, the menu is loaded, then the Beretta scene is loaded and built
        // again. After 0.2 s the new scene must still run at 0.4, in both time scale and pitch.
        var log = Session.Play(Scene + "send _init checkKontrole 2\nsend _init btn_menu_back\nload Beretta\n" + Scene +
            "obj PanelUp PanelUp\nobj PanelDown\nwait 0.2\nshow Time.timeScale\nshow PanelDown.AudioSource.pitch");
        Assert.Contains("LoadScene MainMenu", log);
        Assert.Contains("Time.timeScale = 0.4", log);
        Assert.Contains("PanelDown.AudioSource.pitch = 0.4", log);
    }

    [Fact]
    public void PanelTapTogglesTheSpritesWithASound()
    {
        // The first tap shows PanelDown and hides PanelUp with the "on" sound; the second shows
        // PanelUp again with "off".
        var log = Session.Play(Scene + "obj PanelUp PanelUp\nobj PanelDown\nwait 0.1\ntap PanelUp\ntap PanelUp");
        Assert.Contains("SpriteRenderer PanelDown: shown", log);
        Assert.Contains("SpriteRenderer PanelUp: hidden", log);
        Assert.Contains("SpriteRenderer PanelUp: shown", log.Substring(log.IndexOf("PanelUp: hidden")));
        Session.InOrder(log, "Sound PanelDown: PlayOneShot on\n", "Sound PanelDown: PlayOneShot off\n");
    }

    [Fact]
    public void StoreLinkOpensThePageThenGoesBackToTheMenu()
    {
        var log = Session.Play(Scene + "obj Store openUrl\nwait 0.5");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", log);
        Assert.Contains("LoadScene MainMenu", log);
    }

    [Fact] // a label shows its key, then the language's text; an unknown language falls back to local_en
    public void LabelsShowTheLanguageAndAnUnknownOneFallsBackToEnglish()
    {
        // The label first shows its key, "mirror". Loading the unknown language returns false, and
        // after SetLanguage the label reads Mirror from the fallback. A missing key comes back as
        // itself.
        var log = Session.Play(@"
obj Menu
obj lbl_mirror parent=Menu Text tx_LOC
set lbl_mirror.tx_LOC.kljuc mirror
call TextManager.LoadLanguage local_xx
call TextManager.GetInstance
send _LNG SetLanguage local_xx
call TextManager.GetText split_view
call TextManager.GetText no_such_key");
        Assert.Contains("Text lbl_mirror: \"mirror\"", log);
        Assert.Contains("TextManager.LoadLanguage = false", log);
        Assert.Contains("Text lbl_mirror: \"Mirror\"", log);
        Assert.Contains("TextManager.GetText = Split view", log);
        Assert.Contains("TextManager.GetText = no_such_key", log);
    }

    [Fact] // comments, extra blank lines and a repeated key keep the entries; the last one needs no blank line after it
    public void LanguageFileWithCommentsARepeatedKeyAndNoEndingBlankLineLoadsEveryEntry()
    {
        string file = Path.Combine(UnityEngine.Resources.Root, "Languages", "local_t.txt");
        // The file repeats "back", has runs of blank lines and a "#" line, and ends its last entry
        // with one newline only. The second "back" must win.
        File.WriteAllText(file, "msgid \"back\"\nmsgstr \"Nazad\"\n\nmsgid \"share\"\nmsgstr \"Podeli\"\n\n\nmsgid \"back\"\nmsgstr \"Natrag\"\n\n# menu\nmsgid \"build\"\nmsgstr \"Gradi\"\n");
        var log = Session.Play("call TextManager.LoadLanguage local_t\ncall TextManager.GetText back\ncall TextManager.GetText share\ncall TextManager.GetText build");
        // The file is removed after the run so it does not stay among the language resources.
        File.Delete(file);
        Session.InOrder(log, "LoadLanguage = true", "GetText = Natrag", "GetText = Podeli", "GetText = Gradi");
    }
}
