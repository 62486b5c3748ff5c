/*
 * Walks a muzzle-loading musket through its loading steps with taps, drags into trigger areas
 * (enter, then drag) and waits. It checks that each step works only in its proper state and is
 * refused otherwise. The order is: rotate up, powder, ball, rotate back, ram, half cock, cap, full
 * cock, then the trigger. Scene links the trigger to the cap and ball objects it checks. Most
 * tests assert an InOrder list of sounds, animations and shown fields.
 */
using Xunit;
using static Session;

public class MusketTests
{
    const string Scene = @"
obj _init main_init
obj MasterParent
obj txt_bullets_num Text
obj Smoke
obj build_btn Toggle
obj ShowTips Toggle showTips
obj Gauge1
obj Gauge2
obj Cev tag=cev
obj CapPos tag=cap
obj GameObject rifleRotate
obj Gun parent=MasterParent
obj Telo parent=Gun
obj eff_pucaj parent=Gun
obj eff_pucaj2 parent=Gun
obj Barut DragBarut
obj Zrno DragBall
obj Sipka sipkaFlint
obj Kapisla DragCap
obj Oroz orozFlint
obj SetTrigger setTrigger
obj Okidac parent=Gun triggerFlint
set Okidac.triggerFlint.Kapisla Kapisla
set Okidac.triggerFlint.MetakZrno Zrno
";

    // Rotated, powdered, balled, turned back, rammed, half cocked, capped, cocked.
    const string Load = @"
wait 1.5
tap GameObject
enter Barut Cev
drag Barut 0 1
wait 5
enter Zrno Cev
drag Zrno 0 1
wait 1.5
tap GameObject
wait 0.5
tap Sipka
wait 1.5
tap Oroz
enter Kapisla CapPos
drag Kapisla 0 1
wait 1.5
tap Oroz
";

    /// <summary>
    /// Cap moves the cap into CapPos, drags it and waits 1.5 s.
    /// </summary>
    const string Cap = @"
enter Kapisla CapPos
drag Kapisla 0 1
wait 1.5
";

    [Fact]
    public void RifleRotateTurnsTheMusketUpAndBack()
    {
        var log = Session.Play(Scene + @"
wait 0.5
tap GameObject
show rifleRotate.musketRot
wait 0.5
tap GameObject
show rifleRotate.musketRot");
        // One tap turns the musket up and sets musketRot; a second tap, half a second later, turns
        // it back and clears the flag.
        InOrder(log, "Animator GameObject: Play RifleRotate", "PlayOneShot rotate", "rifleRotate.musketRot = true",
                "Animator GameObject: Play RifleBack", "PlayOneShot rotateInverse", "rifleRotate.musketRot = false");
    }

    [Fact]
    public void PowderGoesInOnlyWhenTheMusketIsTurnedUp()
    {
        var log = Session.Play(Scene + @"
wait 0.5
enter Barut Cev
drag Barut 0 1
show DragBarut.powdered
tap GameObject
enter Barut Cev
drag Barut 0 1
wait 0.5
show DragBarut.powdered");
        // Before the turn-up, the powder is refused with PatronOff and stays false. After it, the
        // powder animation plays and powdered becomes true.
        InOrder(log, "Sound Barut: PlayOneShot PatronOff", "DragBarut.powdered = false",
                "Animation Barut: Play barutInShort", "Sound Barut: PlayOneShot grenadeIn", "DragBarut.powdered = true");
    }

    [Fact]
    public void BallGoesInAfterThePowderAndTheCounterShowsOne()
    {
        var log = Session.Play(Scene + @"
wait 0.5
tap GameObject
enter Zrno Cev
drag Zrno 0 1
show DragBall.zrnoIn
enter Barut Cev
drag Barut 0 1
wait 5
enter Zrno Cev
drag Zrno 0 1
show DragBall.zrnoIn");
        // A ball put in first is refused. After the powder and a five-second wait it goes in, and
        // the counter shows 1/1.
        InOrder(log, "Sound Zrno: PlayOneShot PatronOff", "DragBall.zrnoIn = false",
                "Animator Zrno: Play zrnoInShort", "Text txt_bullets_num: \"1/1\"", "DragBall.zrnoIn = true");
    }

    [Fact]
    public void RodRamsTheLoadOnlyWithTheMusketLevel()
    {
        var log = Session.Play(Scene + @"
wait 0.5
tap GameObject
enter Barut Cev
drag Barut 0 1
wait 5
enter Zrno Cev
drag Zrno 0 1
wait 1.5
tap Sipka
show sipkaFlint.rodRammed
tap GameObject
wait 0.5
tap Sipka
wait 1
show sipkaFlint.rodRammed");
        // Ramming while the musket is still turned up only logs the message and leaves rodRammed
        // false. Once the musket is turned back, ramming plays the rod and first gauge, hides the
        // ball and sets rodRammed.
        InOrder(log, "Log   VRATI PUSKU U POCETNI POLOZAJ", "sipkaFlint.rodRammed = false",
                "Animator Sipka: Play sipkaAct", "Animator Gauge1: Play gauge1On", "SpriteRenderer Zrno: hidden",
                "Sound Sipka: PlayOneShot nabijanje", "sipkaFlint.rodRammed = true");
    }

    [Fact]
    public void CapGoesOnOnlyWithTheHammerRaised()
    {
        var log = Session.Play(Scene + @"
wait 0.5" + Cap + @"
show DragCap.capOn
tap Oroz" + Cap + @"
show DragCap.capOn");
        // With the hammer down the cap is refused; after one tap on Oroz raises the hammer, the
        // cap goes on.
        InOrder(log, "Sound Kapisla: PlayOneShot PatronOff", "DragCap.capOn = false",
                "Animator Kapisla: Play capInShort", "Sound Kapisla: PlayOneShot grenadeIn", "DragCap.capOn = true");
    }

    [Fact]
    public void HammerGoesHalfCockThenFullCockThenDown()
    {
        var log = Session.Play(Scene + @"
wait 1.5
tap Oroz
show orozFlint.halfCocked
tap Oroz
show orozFlint.cocked
tap Oroz
show orozFlint.cocked");
        // Three taps step the hammer through half cock, full cock with the second gauge on, and
        // decock with the gauge off.
        InOrder(log, "Animator Oroz: Play orozHalfCock", "orozFlint.halfCocked = true",
                "Animator Oroz: Play orozCock", "Animator Gauge2: Play gauge2On", "orozFlint.cocked = true",
                "Animator Oroz: Play orozDecock", "Animator Gauge2: Play gauge2Off", "orozFlint.cocked = false");
    }

    [Fact]
    public void LoadedAndCockedMusketFiresAndTheCounterDrops()
    {
        var log = Session.Play(Scene + Load + @"
hold Okidac 0.1
wait 1
show orozFlint.cocked
show DragBarut.powdered");
        Assert.DoesNotContain("ERROR", log);
        // One shot plays recoil and smoke, drops the hammer, plays the shot sound, moves the
        // counter from 1/1 to 0/1, then plays the steam sound. Afterwards both the hammer and the
        // powder flags are cleared for the next load.
        InOrder(log, "Text txt_bullets_num: \"1/1\"", "Animator GameObject: Play MusketRecoil", "Particles eff_pucaj: Play",
                "Animator Oroz: Play orozDecock", "Sound Okidac: PlayOneShot GunShot", "Text txt_bullets_num: \"0/1\"",
                "Sound Okidac: PlayOneShot Steam", "orozFlint.cocked = false", "DragBarut.powdered = false");
    }

    [Fact]
    public void DryTriggerClicksAndACapOnlyLoadMisfires()
    {
        var log = Session.Play(Scene + @"
wait 1.5
hold Okidac 0.1
wait 0.5
tap Oroz" + Cap + @"
tap Oroz
hold Okidac 0.1
wait 1
show orozFlint.cocked
show DragCap.capOn");
        Assert.DoesNotContain("GunShot", log);
        // The first pull, with the musket unloaded and uncocked, clicks and moves the trigger.
        // With only a cap and the hammer cocked, the pull clicks again, drops the hammer and fires
        // the cap and the second effect with no shot, clearing cocked and capOn.
        InOrder(log, "Sound Okidac: PlayOneShot Locked\n", "Animator Okidac: Play Okidac_fwd",
                "Sound Okidac: PlayOneShot Locked\n", "Animator Oroz: Play orozDecock", "Sound Okidac: PlayOneShot Capfire",
                "Particles eff_pucaj2: Play", "orozFlint.cocked = false", "DragCap.capOn = false");
    }

    [Fact]
    public void WithASetTriggerTheTriggerFiresOnlyOnceItIsSet()
    {
        var log = Session.Play(Scene + "set Okidac.triggerFlint.setTriggerBool true" + Load + @"
hold Okidac 0.1
wait 0.5
show DragBarut.powdered
tap SetTrigger
hold Okidac 0.1
wait 1
show setTrigger.isSet");
        // With setTriggerBool on, the first pull logs isset False and leaves the powder in.
        // Tapping SetTrigger sets it, the next pull fires once, and isSet is cleared.
        InOrder(log, "Log setTrigger isset je False", "DragBarut.powdered = true",
                "Animator SetTrigger: Play setTriggerOn", "Sound Okidac: PlayOneShot GunShot", "setTrigger.isSet = false");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "PlayOneShot GunShot"));
    }

    [Fact] // after a plain musket's scene the set trigger starts unset
    public void SetTriggerStartsUnsetAfterAPlainMusket()
    {
        // The full Load and pull come only after the Musket scene load, so a set left over from
        // the first scene would show up here as a shot.
        var log = Session.Play(Scene + "wait 0.1\nload Musket\n" + Scene + "set Okidac.triggerFlint.setTriggerBool true" + Load + "hold Okidac 0.1\nwait 1");
        Assert.Contains("Log setTrigger isset je False", log);
        Assert.DoesNotContain("GunShot", log);
    }

    [Fact]
    public void HintShowsOnlyWhenTipsAreOn()
    {
        const string WrongPowder = @"
wait 1.5
enter Barut Cev
drag Barut 0 1
wait 1";
        var off = Session.Play(Scene + WrongPowder);
        Assert.DoesNotContain("HelpMe", off);
        var on = Session.Play(Scene + @"
wait 1.5
set ShowTips.Toggle.isOn true
send ShowTips ProveriTips
show showTips.tipsOn" + WrongPowder);
        // With tips off, the refused powder spawns nothing. With the toggle on and ProveriTips
        // sent, the same refusal spawns the help object and logs the help call.
        InOrder(on, "showTips.tipsOn = true", "Sound Barut: PlayOneShot PatronOff", "Instantiate HelpMe(Clone)", "HELP    1    POZVAN");
    }

    [Fact]
    public void FourthShotAsksForAnAd()
    {
        const string Shot = Load + @"
hold Okidac 0.1
wait 1";
        // Three full loads and shots bring P to 3, and the fourth shot brings the single ad
        // request.
        var log = Session.Play(Scene + Shot + Shot + Shot + @"
show triggerFlint.P" + Shot);
        InOrder(log, "triggerFlint.P = 3", "ShowInterstitial");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "ShowInterstitial"));
    }
}
