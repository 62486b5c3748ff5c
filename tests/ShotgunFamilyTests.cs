/*
 * Drives the drag-to-load shotgun parts through Session.Play scripts and checks the log text it
 * returns. Scene sets up the shared pieces: a bullets counter with brojMetkova set to 2, a
 * relative button, and an object tagged cev that shells are entered into. Each test appends its
 * own loader and weapon objects, then the actions, using Load once per loading attempt to walk the
 * gun from empty to full or to a refusal.
 */
using Xunit;

public class ShotgunFamilyTests
{
    const string Scene = @"
obj _init main_init
obj MasterParent shakeRotate
obj txt_bullets_num Text
obj gui_bullets bulletsNo
set gui_bullets.bulletsNo.brojMetkova 2
obj rel_button gizmoShotgun
obj cev tag=cev
";

    /// <summary>
    /// One loading attempt: the shell enters cev, is dragged, then 2 s pass before the next script
    /// line.
    /// </summary>
    static string Load(string shell) => $"enter {shell} cev\ndrag {shell} 1 1\nwait 2\n";

    [Fact]
    public void ShellsGoInThroughTheLoadingGateUntilFullThenAreRefused()
    {
        // With brojMetkova at 2, three attempts trace as 1/2, 2/2 and then a refusal, so the log
        // must show 2/2, the PatronOff sound and a final count of 2.
        var log = Session.Play(Scene + "obj LoadingGate1\nobj Granata DragObject\nset Granata.DragObject.leverAction true\n"
            + Load("Granata") + Load("Granata") + Load("Granata") + "show bulletsNo.Bullets");
        Assert.Contains("Animator LoadingGate1: Play gateOpen", log);
        Assert.Equal(1, Session.Count(log, "Instantiate ShakeShotgun(Clone)")); // the first shell's shake prompt
        Assert.Contains("Text txt_bullets_num: \"2/2\"", log);
        Assert.Contains("PlayOneShot PatronOff", log);
        Assert.Contains("bulletsNo.Bullets = 2", log);
    }

    [Fact]
    public void ChamberedRoundAllowsOneShellMoreAndSpinsTheWheelUp()
    {
        // Two loads fill both slots, the left-then-right swipe on rel_button works the action, and
        // only then is a third load accepted, giving 3.
        var log = Session.Play(Scene + "obj Granata DragObject\nobj tocak _rotateShotgun\n" + Load("Granata") + Load("Granata")
            + "swipe rel_button -100 0\nswipe rel_button 100 0\nwait 1\n" + Load("Granata") + "show bulletsNo.Bullets");
        Assert.Contains("Log   SPEED UP", log);
        Assert.Contains("bulletsNo.Bullets = 3", log);
    }

    [Fact]
    public void LauncherLoadsOnlyWithTheHandleForward()
    {
        // Handle back (swipe -100) and a load must leave 0; handle forward (+100) and a load gives
        // 1.
        var log = Session.Play(Scene + "obj Granata DragObject\nset Granata.DragObject.launcher true\nswipe rel_button -100 0\n"
            + Load("Granata") + "show bulletsNo.Bullets\nswipe rel_button 100 0\n" + Load("Granata") + "show bulletsNo.Bullets");
        Assert.Contains("bulletsNo.Bullets = 0", log);
        Assert.Contains("bulletsNo.Bullets = 1", log);
    }

    [Fact]
    public void BreakActionLoadsOnlyWhenLockSwipedOn()
    {
        var log = Session.Play(Scene + @"obj MetakCev
obj lock swipeLockShotgun
obj kocnica pozoviKocnicu
obj Granata DragObject
set Granata.DragObject.breakGun true
" + Load("Granata") + "show bulletsNo.Bullets\nswipe kocnica -100 0\nwait 2.1\n" + Load("Granata") + "show bulletsNo.Bullets\nswipe kocnica 100 0\nwait 2.1\n" + Load("Granata") + "show bulletsNo.Bullets");
        // The expected trace: the first load takes (1), swiping kocnica left plays lockOff and the
        // next load is refused (still 1), swiping right plays lockOn and the last load gives 2.
        Session.InOrder(log, "bulletsNo.Bullets = 1", "Animation lock: Play lockOff", "Log OTVORI PUSKU UNLOCK", "bulletsNo.Bullets = 1",
            "Animation lock: Play lockOn", "bulletsNo.Bullets = 2");
    }

    [Fact]
    public void CartridgeGoesInAndTheRotorSpeedsUpOnceChambered()
    {
        // The first show is read 1 s after the handle goes back and forward; the second comes
        // after the handle is pulled back again and 3 s pass.
        var log = Session.Play(Scene + "obj Patron DragBullet\nobj handle gizmo\nobj rotor _rotateZ\n" + Load("Patron")
            + "swipe handle -100 0\nswipe handle 100 0\nwait 1\nshow _rotateZ.mnozilac\nswipe handle -100 0\nwait 3\nshow _rotateZ.mnozilac");
        Assert.Contains("Text txt_bullets_num: \"1/2\"", log);
        Assert.Matches(@"_rotateZ.mnozilac = [23]", log);   // up from 1 toward 3.5
        Assert.EndsWith("_rotateZ.mnozilac = 1", log.TrimEnd());   // opened midway: back down to 1
    }

    [Fact]
    public void SmallPartsAnswerTheFinger()
    {
        // Each line pokes one part on its own, so each assertion maps to exactly one action.
        var log = Session.Play(@"
obj kundak kundak
obj kundak2 kundak2
obj opruga federScript
obj dugme playThisSound
obj povrsina _swipe
obj metak FxSplash
obj zid
swipe kundak 100 0
swipe kundak2 -100 0
tap opruga
send dugme SoundPlay
swipe povrsina -200 0
show _swipe.length
collide metak zid
wait 2.1");
        Assert.Contains("Animation kundak: CrossFade buttAnimIn (speed 1)", log);
        Assert.Contains("Animation kundak2: CrossFade handleAnimIn (speed -1)", log);
        Assert.Contains("Animation opruga: Play springOn", log);
        Assert.Contains("Sound dugme: PlayOneShot sndOff", log);
        Assert.Contains("_swipe.length = -200", log);
        Assert.Contains("Particles Ps_Splash: Play", log);
        Assert.Contains("Destroy metak", log);
    }
}
