/*
 * Drives a revolver scene through Session.Play and checks the returned trace for loading, cocking,
 * firing, opening, spinning and ejecting across the cylinder variants. Each test builds one script
 * in a fixed order: the shared Scene text, the variant's inspector flags from Variant, optional
 * extra lines, a short settling wait, and then the test's own taps, holds and waits. The trace is
 * then searched with Count, Contains and regular expressions. Variants differ only in the flags
 * set on the scene's scripts. Any name Variant does not match, such as "Single", gets the
 * single-action flags.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Session;

public class RevolverTests
{
    /// <summary>
    /// The scene's objects with their parents and attached scripts, plus the settings every variant
    /// shares: six chambers, the gun object handed to guncontrol and the chamber handed to lockSC.
    /// Extra lines come after these, so RoundAtAFullCylinderStaysOut can override the chamber
    /// count.
    /// </summary>
    const string Scene = @"
obj _init main_init
obj MasterParent shakeRotate
obj txt_bullets_num Text
obj build_btn Toggle
obj Gun parent=MasterParent gunshake
obj eff_pucaj parent=Gun
obj skripta parent=Gun guncontrol
obj trigger parent=Gun trigerscript
obj Oroz parent=Gun backtriger
obj okidac parent=Gun
obj otvarac parent=Gun lockSC
obj chamber parent=Gun
obj barel3d parent=Gun chamber3d
obj metak_load parent=Gun metakload
obj moon_load parent=Gun moon
obj ejector parent=Gun gunempty
obj flash parent=Gun gunflash
obj metakdummy parent=Gun DragObjRev
obj Indicator
obj CockInd
obj Gauge
obj IglaBurence
obj EmptObj
obj touch_to_empty-chamber
set skripta.guncontrol.bulletnumberInt 6
set skripta.guncontrol.GlavniGO Gun
set otvarac.lockSC.chamberObj chamber
";

    // The inspector flags of each variant.
    static string Variant(string v) => v switch
    {
        "Double" => "set otvarac.lockSC.lockRotate true",
        "Colt" => "set otvarac.lockSC.lockColt true\nset trigger.trigerscript.Colt true\nset Oroz.backtriger.Colt true",
        "Python" => "set otvarac.lockSC.lockSlide true\nset skripta.guncontrol.Python true\nset ejector.gunempty.Python true",
        _ => "set skripta.guncontrol.singleShot true\nset trigger.trigerscript.SingleShot true\nset otvarac.lockSC.lockSingle true\n" +
             "set Oroz.backtriger.singleShot true\nset barel3d.chamber3d.singleShot true\nset ejector.gunempty.SingleShot true",
    };

    /// <summary>
    /// One round in: a tap on the loader, then 1.1 s so the load finishes before the next step.
    /// </summary>
    const string Load = "\ntap metak_load\nwait 1.1";
    /// <summary>
    /// One trigger pull of 0.1 s, then 0.3 s for the shot's effects before the next pull.
    /// </summary>
    const string Fire = "\nhold trigger 0.1\nwait 0.3";
    // Single action: gate open at half cock; six rounds, the cylinder stepped after each.
    static readonly string SingleFull = "\ntap otvarac\ntap Oroz" + string.Concat(Enumerable.Repeat(Load + "\ntap barel3d", 6));

    /// <summary>
    /// The fixed 0.2 s wait sits between the setup lines and the test's input, so the scene has run
    /// for a moment before the first tap arrives.
    /// </summary>
    static string Play(string variant, string lines, string extra = "") =>
        Session.Play(Scene + Variant(variant) + "\n" + extra + "\nwait 0.2\n" + lines);

    [Theory]
    [InlineData("Double", "tap otvarac", 1)]
    [InlineData("Single", "tap otvarac\ntap Oroz", 2)]
    public void OneRoundGoesIntoTheNextEmptyChamber(string variant, string open, int chamber)
    {
        // Double loads into bullet1State after a plain open. Single must first be opened and set
        // to half cock with a tap on Oroz, and its round lands in bullet2State, so the state shown
        // follows the chamber argument.
        var log = Play(variant, open + Load + $"\nshow guncontrol.bullet{chamber}State");
        // Exactly one load sound together with the 1/6 counter rules out the round being counted
        // twice.
        Assert.Equal(1, Count(log, "Sound Puni: Play"));
        Assert.Contains("Text txt_bullets_num: \"1/6\"", log);
        Assert.Contains($"guncontrol.bullet{chamber}State = 1", log);
    }

    [Theory] // a round tapped at a full cylinder stays out (a round in during the eject; a 5-chamber gun's speed loader)
    [InlineData("tap ejector\ntap metak_load\nwait 1.5" + Load + Load + Load + Load + Load + Load, "", 6)]
    [InlineData("tap moon_load\nwait 1.2" + Load, "set skripta.guncontrol.bulletnumberInt 5", 0)]
    public void RoundAtAFullCylinderStaysOut(string lines, string extra, int rounds)
    {
        // metakid staying at 60 shows that no tap stepped the cylinder. In the first row only six
        // of the seven loader taps load, because the one made during the 1.5 s eject is refused.
        // In the second row the speed loader fills all five chambers, so the round that follows
        // adds no load sound.
        var log = Play("Double", "tap otvarac\n" + lines + "\nshow guncontrol.metakid", extra);
        Assert.Equal(rounds, Count(log, "Sound Puni: Play"));
        Assert.Contains("guncontrol.metakid = 60", log);
    }

    [Fact]
    public void SpeedLoaderFillsTheCylinderOnlyWhenEmpty()
    {
        // The second speed-loader tap comes at a full cylinder, so the moonload animation must
        // appear only once.
        var log = Play("Double", "tap otvarac\ntap moon_load\nwait 1.2\ntap moon_load\nwait 1.2");
        Assert.Equal(1, Count(log, "Animator moonobj: Play moonload"));
        Assert.Contains("Sound moonpuni: Play", log);
        Assert.Contains("Text txt_bullets_num: \"6/6\"", log);
    }

    [Theory]
    [InlineData("Double", 1, "orozCock|orozDecock|BTrigerAudioRel", "360")]
    [InlineData("Colt", 2, "orozCock|orozDecock|triggerOdPola", "300")]
    [InlineData("Single", 3, "orozHalfCock|orozCock|triggerDoKraja|orozDecock|triggerback", "360")]
    public void HammerCocksAndDecocksAndStepsTheCylinder(string variant, int taps, string anims, string metakid)
    {
        // The taps are separated by 0.1 s waits. For Single, three taps go through half cock, full
        // cock and release, which is why its list adds orozHalfCock and the trigger animations.
        // metakid ends at 360 for Double and Single but at 300 for Colt's two-tap cycle.
        var log = Play(variant, string.Join("\n", Enumerable.Repeat("tap Oroz\nwait 0.1", taps)) + "\nshow guncontrol.metakid");
        foreach (var a in anims.Split('|')) Assert.Contains(a, log);
        Assert.Contains("guncontrol.metakid = " + metakid, log);
    }

    [Theory] // six shots, each with gunflash and gunshake, then a click on a spent chamber
    [InlineData("Double")]
    [InlineData("Colt")]
    [InlineData("Single")]
    public void FullCylinderFiresSixThenClicksOnASpentChamber(string variant)
    {
        // Both loads leave the cylinder open, so the script closes it first. For the single
        // action, one hammer tap precedes the first pull and two precede each later pull; the
        // other variants just pull. Either way, seven pulls follow: six fire and the seventh
        // clicks on a spent chamber.
        bool single = variant == "Single";
        string load = single ? SingleFull : "tap otvarac\ntap moon_load\nwait 1.2";
        string shot = single ? "\ntap Oroz\ntap Oroz" + Fire : Fire;
        var log = Play(variant, load + "\ntap otvarac\nwait 0.2" + (single ? "\ntap Oroz" + Fire : shot) +
            Times(6, shot) + "\nshow guncontrol.fireend");
        // Each of the six shots must produce exactly one of each effect; a seventh would mean the
        // spent chamber fired.
        Assert.Equal(6, Count(log, "Sound Pucanj: Play"));
        Assert.Equal(6, Count(log, "Particles eff_pucaj: Play"));
        Assert.Equal(6, Count(log, "Animation Gun: Play gunshake"));
        Assert.Equal(6, Count(log, "Play smokestart"));
        Assert.Contains("Text txt_bullets_num: \"6/6\"", log);
        Assert.Contains("Text txt_bullets_num: \"0/6\"", log);
        Assert.Contains("Sound Corak: Play", log);
        Assert.Contains("SetActive SplitGO False", log); // split view off: gunshake hides SplitGO
        Assert.Contains("guncontrol.fireend = false", log);
        Assert.DoesNotContain("ERROR", log);
    }

    [Theory] // a shot, then a dry click on an empty chamber
    [InlineData("Double", "tap otvarac" + Load + "\ntap otvarac" + Fire + Fire)]
    [InlineData("Colt", "tap otvarac" + Load + "\ntap otvarac\ntap Oroz" + Fire + Fire)]
    [InlineData("Single", "tap otvarac\ntap Oroz" + Load + "\ntap barel3d\ntap barel3d\ntap barel3d\ntap barel3d\ntap otvarac\ntap Oroz" + Fire + "\ntap Oroz\ntap Oroz" + Fire)]
    public void LoneRoundFiresThenEmptyChamberClicks(string variant, string lines)
    {
        // The Single row opens the gate at half cock, loads one round, steps four chambers with
        // barel3d, closes, cocks and fires. Two hammer taps and a second pull then land on an
        // empty chamber.
        var log = Play(variant, lines);
        Assert.Equal(1, Count(log, "Sound Pucanj: Play"));
        // The empty-chamber click is CorakPrazni, distinct from the Corak click on a spent chamber
        // in the six-shot test.
        Assert.Contains("Sound CorakPrazni: Play", log);
        Assert.Contains("Text txt_bullets_num: \"0/6\"", log);
    }

    [Theory] // open and close (a tap on the open cylinder closes a swing-out one)
    [InlineData("Double", "lockrotate", "otvarac", "lockrotatestop")]
    [InlineData("Colt", "lockcolt", "barel3d", "chamberBack")]
    [InlineData("Python", "lockstart", "otvarac", "lockstop")]
    [InlineData("Single", "locksingle", "otvarac", "locksingleBack")]
    public void OpensAndClosesWithTheVariantsAnimations(string variant, string open, string closer, string close)
    {
        // locktrig is shown after the opening tap and again after the closer tap, so the trace
        // must hold true and then false. Colt closes with a tap on the cylinder; the other
        // variants close with a second tap on otvarac.
        var log = Play(variant, "tap otvarac\nshow lockSC.locktrig\ntap " + closer + "\nshow lockSC.locktrig");
        Assert.Contains("Sound BurenceOtv: Play", log);
        // The trailing newline makes the match exact, so, for example, "Play lockrotate" is not
        // satisfied by "Play lockrotatestop".
        Assert.Contains("Play " + open + "\n", log);
        Assert.Contains("lockSC.locktrig = true", log);
        Assert.Contains("Play " + close + "\n", log);
        Assert.Contains("lockSC.locktrig = false", log);
    }

    [Fact] // opening and closing after a shot leaves the cylinder where it was
    public void OpenAndCloseKeepTheCylinder()
    {
        // The script loads six, closes, fires, opens and closes again, then fires. Two shots and
        // no spent-chamber click show that the second pull met a live round, not the one just
        // fired.
        var log = Play("Double", "tap otvarac\ntap moon_load\nwait 1.2\ntap otvarac" + Fire + "\ntap otvarac\ntap otvarac" + Fire);
        Assert.Equal(2, Count(log, "Sound Pucanj: Play"));
        Assert.DoesNotContain("Sound Corak: Play", log);
    }

    [Fact] // a tap spins the closed double-action cylinder; a second tap stops it
    public void TapSpinsAndStopsTheCylinder()
    {
        // seed 1 makes the spin's random outcome repeatable. The reading taken 0.3 s into the spin
        // must have left the unstepped value 60, and after the stopping tap plus 0.5 s more it
        // must not change.
        var log = Play("Double", "seed 1\ntap barel3d\nwait 0.3\nshow guncontrol.metakid\ntap barel3d\nwait 0.5\nshow guncontrol.metakid");
        Assert.Contains("Sound Spin1: Play", log);
        var ids = Regex.Matches(log, @"metakid = (\d+)").Select(m => m.Groups[1].Value).ToList();
        Assert.NotEqual("60", ids[0]);
        Assert.Equal(ids[0], ids[1]);
    }

    [Fact] // single action at half cock: a tap steps one chamber, a downward swipe spins
    public void SingleActionStepsAndSpinsAtHalfCock()
    {
        // The first barel3d tap comes before half cock. The hammer then goes to half cock and the
        // downward swipe spins the cylinder. After 2 s spinTap must be false, and then one tap
        // steps a single chamber.
        var log = Play("Single", "seed 1\ntap barel3d\ntap Oroz\nswipe barel3d 0 -200\nwait 2\nshow chamber3d.spinTap\nshow guncontrol.metakid\ntap barel3d\nshow guncontrol.metakid");
        Assert.Contains("Sound Off: Play", log);
        Assert.Contains("Sound Spin1: Play", log);
        Assert.Contains("chamber3d.spinTap = false", log);
        var ids = Regex.Matches(log, @"metakid = (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToList();
        // A tap moves metakid by 300 modulo 360: from 120 the next reading is 60, and from 0 it is
        // 300.
        Assert.Equal((ids[0] + 300) % 360, ids[1]);
    }

    [Theory] // everything out (single action: the gate chamber only); refused while closed
    [InlineData("Double", "tap otvarac\ntap moon_load\nwait 1.2\ntap otvarac" + Fire + "\ntap otvarac", 5, 1)]
    [InlineData("Python", "tap otvarac\ntap moon_load\nwait 1.2\ntap otvarac" + Fire + "\ntap otvarac", 5, 1)]
    [InlineData("Single", "tap otvarac\ntap Oroz" + Load, 0, 0)]
    public void EjectEmptiesTheCylinder(string variant, string lines, int rounds, int shells)
    {
        // The first eject tap comes with the cylinder closed and must be refused, hence exactly
        // one NijeSpusten. The second comes after the loading lines.
        var log = Play(variant, "tap ejector\nwait 0.3\n" + lines + "\ntap ejector\nwait 2\nshow guncontrol.metakint");
        Assert.Equal(1, Count(log, "Sound NijeSpusten: Play"));
        Assert.Contains("Play gunanime\n", log);
        Assert.Contains("Play emptyanim", log);
        // For Double and Python, six rounds are loaded and one fired, so five live rounds and one
        // shell come out. The single action, with one round at the gate, counts neither and plays
        // PunMetak instead.
        Assert.Equal(rounds, Count(log, "PlayOneShot Puni"));
        Assert.Equal(shells, Count(log, "Sound Prazni: Play"));
        Assert.Contains("Text txt_bullets_num: \"0/6\"", log);
        Assert.Contains("guncontrol.metakint = 0", log);
        if (variant == "Single") Assert.Contains("PlayOneShot PunMetak", log);
        Assert.DoesNotContain("ERROR", log);
    }

    [Theory] // a prompt 0.5 s after opening with rounds in, none on a quick close, at most three
    [InlineData("Double", "HelpMe(Clone)")]
    [InlineData("Single", "HelpMeS(Clone)")]
    public void HelpPromptAfterOpeningWithRoundsIn(string variant, string prompt)
    {
        string fill = variant == "Single" ? "tap otvarac\ntap Oroz" + Load + "\ntap otvarac" : "tap otvarac\ntap moon_load\nwait 1.2\ntap otvarac";
        // The fill leaves the cylinder closed. An open followed by a close 0.3 s later is too
        // quick for a prompt. Four opens held for 1 s each would give four prompts, but the count
        // must stop at three. The extra line adds the tip object under EmptObj.
        var log = Play(variant, fill + "\ntap otvarac\nwait 0.3\ntap otvarac" +
            string.Concat(Enumerable.Repeat("\ntap otvarac\nwait 1\ntap otvarac", 4)) + "\nwait 2", "obj tip parent=EmptObj help");
        Assert.Equal(3, Count(log, "Instantiate " + prompt));
        if (variant == "Single") Assert.Contains("Animator touch_to_empty-chamber: Play HelpEmpty", log);
        // The tip object must be destroyed at trace time 2.017.
        Assert.Contains("[2.017] Destroy tip", log);
    }

    [Fact] // a round tapped at an occupied gate chamber idles instead of recursing
    public void SingleActionRoundAtAnOccupiedGateIdles()
    {
        // Of the four loader taps, each second one at an occupied gate chamber must idle instead
        // of loading. That gives two metakIdle plays and a 2/6 counter.
        var log = Play("Single", "tap otvarac\ntap Oroz" + Load + Load + "\ntap barel3d" + Load + Load + "\nshow DragObjRev.Popunjeno");
        Assert.Equal(2, Count(log, "Animation metakdummy: Play metakIdle"));
        Assert.Contains("Text txt_bullets_num: \"2/6\"", log);
        Assert.Contains("DragObjRev.Popunjeno = true", log);
    }

    [Fact] // opening after 24 shots shows an interstitial ad, and the count restarts
    public void OpeningAfter24ShotsShowsAnAd()
    {
        // unlimitAmmo lets 24 pulls fire without reloading. The ad comes with the open after them,
        // and the following close and open must not show another.
        var log = Play("Double", "send _init unlimitAmmo" + Times(24, "\nhold trigger 0.1") + "\ntap otvarac\ntap otvarac\ntap otvarac");
        Assert.Equal(24, Count(log, "Sound Pucanj: Play"));
        Assert.Equal(1, Count(log, "ShowInterstitial"));
    }
}
