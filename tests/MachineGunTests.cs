/*
 * Exercises the machine gun's cover, cocking handle, stock, three-state selector, belt and trigger
 * through Session.Play scripts of swipes, taps, holds and sends, then checks the log text. Scene
 * wires the objects to their components and sets a 100-round counter and a 0.01 fire rate, so a
 * two-second hold is enough to empty a belt. Firing depends on order: a belt must be in, the
 * handle must be swiped back and then forward with a wait, and the selector must be moved off
 * locked. Several tests check what happens when one of these steps is missing.
 */
using Xunit;
using static Session;

public class MachineGunTests
{
    const string Scene = @"
obj _init main_init
obj MasterParent_drag
obj MasterParent parent=MasterParent_drag shakeRotate
obj Gun parent=MasterParent
obj Body parent=Gun
obj Handle parent=Body
obj Meci
obj rel_button parent=Handle gizmo_MG
obj Gauge
obj zvuk
obj Barrels parent=Gun _rotateRev
obj txt_bullets_num Text bulletsNo_MG
set txt_bullets_num.bulletsNo_MG.brojMetkova 100
obj PanelDown
obj PanelUp
obj cover parent=Gun PanelUp_MG
obj belt parent=Gun clip_script_MG
obj stock parent=Gun kundakMG
obj Kocnica
obj lock
obj selector parent=Gun swipeHoriz_MG
set selector.swipeHoriz_MG.threeStates true
obj eff_pucaj parent=Gun
obj trigger parent=Gun gatlingtrigger
set trigger.gatlingtrigger.fireRate 0.01
frame
";

    [Fact]
    public void CoverSwipesOpenAndShut()
    {
        var log = Session.Play(Scene + @"
swipe cover 100 0
swipe cover 100 0
swipe cover 0 -100");
        // The second identical swipe must not replay the open animation, so panelOpen is counted
        // exactly once.
        Assert.Equal(1, Count(log, "Animation cover: Play panelOpen"));
        Assert.Equal(2, Count(log, "Animation cover: Play panelClosed")); // at start and on the swipe down
        Assert.DoesNotContain("ShowInterstitial", log);
    }

    [Fact]
    public void HandleReadiesTheGunOnlyWithABeltIn()
    {
        var log = Session.Play(Scene + @"
swipe rel_button -100 0
swipe rel_button 100 0
wait 1.5
tap belt
swipe rel_button -100 0
swipe rel_button 100 0
wait 1.5
show Barrels
show _rotateRev.mnozilac
show gizmo_MG.OnceReloaded
swipe rel_button 100 0
swipe rel_button -100 0
wait 1");
        // The first back-and-forward handle swipe has no belt, so only the second one readies the
        // gun and gaugeOn is counted once.
        Assert.Equal(1, Count(log, "Animator Gauge: Play gaugeOn"));
        Assert.Contains("SPEED UP PROSAO", log);
        Assert.Contains("gizmo_MG.OnceReloaded = true", log);
        // Takes the text after the first "Barrels: " up to the end of its line, the show Barrels
        // output, and requires a rotation other than zero once the barrels have spun up.
        Assert.DoesNotContain("rotation (0.00, 0.00, 0.00)", log.Split("Barrels: ")[1].Split('\n')[0]);
        Assert.Contains("_rotateRev.mnozilac = 2.", log); // sped up from 1
        Assert.Contains("Sound rel_button: PlayOneShot off", log); // forward again: the handle is already forward
        // Swiping the handle back again triggers the spin-down, and the gauge turns off.
        Assert.Contains("SPEED DOWN PROSAO", log);
        Assert.Contains("Animator Gauge: Play gaugeOff", log);
    }

    [Fact]
    public void StockFoldsAndUnfolds()
    {
        var log = Session.Play(Scene + @"
swipe stock -100 0
swipe stock -100 0
swipe stock 100 0");
        Assert.Contains("Animation stock: CrossFade handleAnimIn (speed 1)", log);
        // The second leftward swipe must not fold the stock again, and only the swipe back unfolds
        // it. All three swipes still play a stock sound.
        Assert.Equal(1, Count(log, "CrossFade handleAnimIn (speed -1)"));
        Assert.Equal(3, Count(log, "Sound stock: Play"));
    }

    [Fact]
    public void SelectorMovesThroughItsModes()
    {
        // A right swipe at the start is refused because the selector is already locked. The next
        // two left swipes reach semi and then full auto. The two right swipes step back through
        // fullauto_semi and the reversed locked_auto, leaving locked set.
        var log = Session.Play(Scene + @"
swipe selector 100 0
swipe selector -100 0
swipe selector -100 0
swipe selector -100 0
swipe selector 100 0
swipe selector 100 0
show swipeHoriz_MG.locked");
        Assert.Contains("locked   !!", log); // locked: no further to the right
        Assert.Contains("Animation Kocnica: CrossFade locked_auto (speed 1)", log);
        Assert.Contains("Animation Kocnica: Play semi_auto", log);
        Assert.Contains("FULL AUTO   !!", log);
        Assert.Contains("Animation Kocnica: Play fullauto_semi", log);
        Assert.Contains("Animation Kocnica: CrossFade locked_auto (speed -1)", log);
        Assert.Contains("swipeHoriz_MG.locked = true", log);
    }

    [Fact] // the trigger's M1911 flag decides whether FullAuto drops to the semi mode
    public void TriggerSendsFullAutoUnlessM1911()
    {
        var log = Session.Play(Scene + @"
swipe selector -100 0
set trigger.gatlingtrigger.M1911 true
send selector FullAuto
set trigger.gatlingtrigger.M1911 false
send selector FullAuto
show swipeHoriz_MG.fAutob");
        // With M1911 set, the FullAuto message changes nothing, so the mode change is logged only
        // for the second send.
        Assert.Equal(1, Count(log, "promena stanja    fullAuto"));
        Assert.Contains("swipeHoriz_MG.fAutob = true", log);
    }

    [Fact]
    public void BeltFillsTheCounterAndComesOut()
    {
        var log = Session.Play(Scene + @"
tap belt
tap belt
tap belt
swipe rel_button -100 0
swipe rel_button 100 0
wait 1.5
tap belt
show txt_bullets_num");
        Assert.Contains("Sound belt: PlayOneShot clip_in", log);
        // Three taps put the belt in, take it out and put it in again, showing 100/100 and 0/100
        // along the way.
        Assert.Contains("Text txt_bullets_num: \"100/100\"", log);
        Assert.Contains("Text txt_bullets_num: \"0/100\"", log);
        Assert.Contains("text \"1/100\"", log); // the readied gun keeps its round when the belt comes out
    }

    [Fact] // unreadied, locked and empty clicks; semi one shot a press; auto empties the belt and the counter falls
    public void TriggerFiresAsTheSelectorSays()
    {
        var log = Session.Play(Scene + @"
hold trigger 0.1
tap belt
swipe rel_button -100 0
swipe rel_button 100 0
hold trigger 0.1
swipe selector -100 0
hold trigger 0.5
hold trigger 0.1
swipe selector -100 0
hold trigger 2
wait 1
hold trigger 0.1");
        // Traced: the unreadied gun clicks; the gun is readied; it clicks again while locked. In
        // semi, the 0.5 s hold fires one shot (99) and the 0.1 s hold another (98). In full auto,
        // the two-second hold fires the remaining 98 down to 0/100, and a later press on the empty
        // belt clicks. That is 1 + 1 + 98 = 100 shots and three clicks.
        InOrder(log, "trigger: PlayOneShot Locked", "rel_part_fwd", "trigger: PlayOneShot Locked", "Semi Auto   !!",
            "\"99/100\"", "\"98/100\"", "Semi Auto  -   Full Auto", "\"97/100\"", "\"0/100\"", "trigger: PlayOneShot Locked");
        Assert.Equal(3, Count(log, "trigger: PlayOneShot Locked"));
        // Every shot plays the shot sound, the muzzle particles, one Meci emission and a Bull_Fall
        // sound, so all four counts equal 100.
        Assert.Equal(100, Count(log, "trigger: PlayOneShot GunShot"));
        Assert.Equal(100, Count(log, "Particles eff_pucaj: Play"));
        Assert.Equal(100, Count(log, "Particles Meci: Emit 1"));
        Assert.Equal(100, Count(log, "rel_button: PlayOneShot Bull_Fall"));
    }

    [Fact] // opening the cover after four belts' worth of shots asks for the ad
    public void AdAskedAfterFourBeltsOfShots()
    {
        var belt = @"
tap belt
swipe rel_button -100 0
swipe rel_button 100 0
hold trigger 2
tap belt";
        // Two left swipes put the selector on full auto, and each belt snippet empties 100 rounds.
        // Opening and closing the cover after 300 shots asks for no ad. The upward cover swipe
        // after the fourth belt, at 400 shots, asks once and resets P.
        var log = Session.Play(Scene + "swipe selector -100 0\nswipe selector -100 0" + belt + belt + belt + @"
swipe cover 100 0
swipe cover -100 0" + belt + @"
swipe cover 0 100
show gatlingtrigger.P");
        Assert.Equal(400, Count(log, "PlayOneShot GunShot"));
        Assert.Equal(1, Count(log, "ShowInterstitial"));
        Assert.Contains("SarzerReklama Pozvana swipe upwards", log);
        Assert.Contains("gatlingtrigger.P = 0", log);
    }
}
