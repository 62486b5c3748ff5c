/*
 * Each test builds a text script from a scene block and step fragments, runs it through
 * Session.Play and checks the log it returns. InOrder checks sequences of entries, and plain
 * asserts check that entries are present, absent or seen a set number of times. Scene sets up the
 * bazooka and its steam wheel, and Bomb sets up the pin bomb. The fragments are plain strings
 * joined in order, so each one depends on the state left by the ones before it in the same script:
 * Shot only fires after Load and SteamOn. Entries are counted by splitting the log on them, since
 * n matches give n + 1 parts.
 */
using Xunit;
using static Session;

public class BazookaBombTests
{
    // The grenade prefab waits under an inactive holder; its clone is what the player drags.
    const string Scene = @"
obj _init main_init
obj MasterParent shakeRotate
obj MasterParent_drag
obj txt_bullets_num Text
obj build_btn Toggle
obj Gauge1
obj Gauge2
obj Bazooka parent=MasterParent
obj Prefabs inactive
obj bz_011_bulletB parent=Prefabs bz_bullet
obj Plamen parent=bz_011_bulletB inactive
obj cev tag=cev parent=Bazooka
obj eff_pucaj parent=Bazooka
obj Camera parent=Bazooka Camera
obj Eksplozija parent=Camera inactive
obj trigger parent=Bazooka bz_trigger
set trigger.bz_trigger.bz_011_bulletB bz_011_bulletB
set trigger.bz_trigger.Bazooka Bazooka
obj svetlo Animator
obj dugme startAnim
set dugme.startAnim.bazuka true
set dugme.startAnim.svetloSpecEff true
obj tocak _rotateSaw
wait 0.5
";

    /// <summary>
    /// The name the grenade's clone gets. Every fragment finds the grenade by this name, and the
    /// tests expect it after "Instantiate " and "Destroy ".
    /// </summary>
    const string Grenade = "bz_011_bulletB(Clone)";
    /// <summary>
    /// Load moves the clone onto the object tagged cev, drags it and waits a second. The test at
    /// 624 shows that afterwards bz_bullet.granade_loaded is true, which the later fragments need
    /// before a shot.
    /// </summary>
    const string Load = "enter " + Grenade + " cev\ndrag " + Grenade + " 1 1\nwait 1\n";
    /// <summary>
    /// Four seconds after the swipe on dugme is long enough for the wheel to reach its full speed:
    /// the test at 641 logs _rotateSaw.mnozilac = 2.6 and readyToFire = true at that point.
    /// </summary>
    const string SteamOn = "swipe dugme -100 0\nwait 4\n";
    // switched off once the wheel is up to speed, before the steam sequence ends
    const string OnOff = "swipe dugme -100 0\nwait 2.5\nswipe dugme 100 0\nwait 3\n";
    // fired; the launch clip's event removes the grenade; the explosion and the respawn follow
    const string Shot = "hold trigger 0.2\nwait 1\nsend " + Grenade + " UnistiME\nwait 3\n";

    /// <summary>
    /// The drags below depend on XlockMax -1 and XlockMin 0 on Pin. A drag of -2 goes past -1 and
    /// pulls the pin (test at 702), while -0.5 stays short of it and the pin goes back (test at
    /// 721).
    /// </summary>
    const string Bomb = @"
obj _init main_init
obj MasterParent shakeRotate
obj txt_bullets_num Text
obj build_btn Toggle
obj Rucka Animator
obj Gauge Animator
obj Struja
obj CameraExpl Camera
obj Vatra parent=CameraExpl inactive
obj Explosion
obj Pin bombPin
set Pin.bombPin.XlockMax -1
set Pin.bombPin.XlockMin 0
obj Tocak _rotateBomb
wait 0.5
";

    [Fact]
    public void GrenadeSpawnsAndIsDraggedIntoTheBarrel()
    {
        var log = Session.Play(Scene + Load + "show bz_bullet.granade_loaded");
        InOrder(log, "Instantiate " + Grenade, "Play GranSpawn", "Play GranUlazi", "Sound " + Grenade + ": Play",
                "GRANATA USLA", "bz_bullet.granade_loaded = true");
        Assert.DoesNotContain("ERROR", log);
    }

    [Fact]
    public void GrenadeDroppedOutsideTheBarrelGoesBack()
    {
        // There is no "enter" step here, so the grenade is dropped away from the barrel. The log
        // then shows Locked and the spawn clip again, and granade_loaded stays false.
        var log = Session.Play(Scene + "drag " + Grenade + " 1 1\nwait 1\nshow bz_bullet.granade_loaded");
        InOrder(log, "PlayOneShot Locked", "Play GranSpawn", "bz_bullet.granade_loaded = false");
        Assert.DoesNotContain("GranUlazi", log);
    }

    [Fact]
    public void SteamWheelSpinsUpWithTheButtonAndDownWhenSwipedOff()
    {
        var log = Session.Play(Scene + SteamOn + "show _rotateSaw.mnozilac\nshow startAnim.readyToFire\nswipe dugme 100 0\nwait 3\nshow _rotateSaw.mnozilac");
        InOrder(log, "Animation dugme: Play turnOn", "Sound svetlo: Play", "SPEED UP", "Animator svetlo: Play paliSvetla",
                "Particles SteamSpray2: emit True", "Particles SteamSpray: emit True", "_rotateSaw.mnozilac = 2.6",
                "startAnim.readyToFire = true", "Animation dugme: Play turnOff", "SLOW DOWN", "_rotateSaw.mnozilac = 1");
    }

    [Fact]
    public void ShotLaunchesExplodesStopsTheWheelAndANewGrenadeSpawns()
    {
        var log = Session.Play(Scene + Load + SteamOn + Shot + "show _rotateSaw.animacijaOn");
        InOrder(log, "CrossFade bazooka_recoil", "Play bz_bullet_launch", "Particles eff_pucaj: Play", "PlayOneShot GunShot",
                "SetActive Plamen True", "Animation dugme: Play turnOff", "SLOW DOWN", "Destroy " + Grenade,
                "PlayOneShot Explosion", "Particles Eksplozija: Play", "Instantiate " + Grenade, "_rotateSaw.animacijaOn = false");
    }

    [Fact]
    public void ShotDuringTheWheelsSpeedUpSlowsItBackDown()
    {
        // The wheel is switched on and off first, then on again for only 0.3 seconds, so the shot
        // lands while the wheel is still speeding up. The final mnozilac must then fall back to 1.
        var log = Session.Play(Scene + Load + OnOff + "swipe dugme -100 0\nwait 0.3\n" + Shot + "show _rotateSaw.mnozilac");
        InOrder(log, "RECOIL", "SLOW DOWN");
        Assert.EndsWith("_rotateSaw.mnozilac = 1", log.TrimEnd());
    }

    [Fact]
    public void GaugesComeOnWithTheWheelAndTheGrenadeAndGoOffAfterTheShot()
    {
        // The extra second before Load lets gauge1Idle be logged before the grenade and the wheel
        // start the other gauge clips.
        var log = Session.Play(Scene + "wait 1\n" + Load + SteamOn + Shot);
        InOrder(log, "Gauge1: Play gauge1Idle", "Gauge1: Play gauge1Intro", "Gauge2: Play gauge2On",
                "Gauge1: Play gauge1On", "Gauge2: Play gauge2Off", "Gauge1: Play gauge1Off");
    }

    [Fact]
    public void CounterShowsTheGrenadeLoadedAndSpent()
    {
        var log = Session.Play(Scene + Load + SteamOn + Shot + "show txt_bullets_num");
        // The counter goes from 0/1 to 1/1 when the grenade is loaded and back to 0/1 after the
        // launch. The last item is the output of the closing show on txt_bullets_num.
        InOrder(log, "\"0/1\"", "\"1/1\"", "Play bz_bullet_launch", "\"0/1\"", "text \"0/1\"");
    }

    [Fact]
    public void TriggerIsLockedWithoutGrenadeOrSteam()
    {
        // The trigger is held three times: with no grenade, with a grenade but no steam, and after
        // OnOff has switched the steam off. Each hold must give one Locked sound and no recoil,
        // and the grenade must still be loaded at the end.
        var log = Session.Play(Scene + "hold trigger 0.2\n" + Load + "hold trigger 0.2\n" + OnOff + "hold trigger 0.2\n" + SteamOn + "show bz_bullet.granade_loaded");
        Assert.Equal(3, log.Split("PlayOneShot Locked").Length - 1);
        Assert.DoesNotContain("RECOIL", log);
        Assert.Contains("bz_bullet.granade_loaded = true", log);
    }

    [Fact]
    public void AdAfterTheFourthShotOnly()
    {
        // Three full load, steam and shot rounds give no interstitial. A fourth round gives four
        // gunshots, and the ad call comes only after the fourth explosion.
        string three = Scene + Load + SteamOn + Shot + Load + SteamOn + Shot + Load + SteamOn + Shot;
        Assert.DoesNotContain("ShowInterstitial", Session.Play(three + "wait 2"));
        var log = Session.Play(three + Load + SteamOn + Shot + "wait 2");
        Assert.Equal(4, log.Split("PlayOneShot GunShot").Length - 1);
        InOrder(log, "PlayOneShot Explosion", "PlayOneShot Explosion", "PlayOneShot Explosion", "PlayOneShot Explosion",
                "currentActivity.ShowInterstitial()");
    }

    [Fact]
    public void BombPinPulledCountsDownExplodesAndResets()
    {
        var log = Session.Play(Bomb + "drag Pin -2 0\nwait 2\nshow Tocak._rotateBomb.mnozilac\nwait 9\nshow txt_bullets_num\nshow bombPin.aktivirana");
        InOrder(log, "PlayOneShot pinSnd1", "Otkacen osig", "\"1/1\"", "Animator Rucka: Play ruckaOn", "Animator Gauge: Play gaugeOn",
                "Animation Struja: Play paliStruju", "PlayOneShot tickSnd", "Tocak._rotateBomb.mnozilac = 2.8", "ODBROJAVA",
                "SetActive Vatra True", "PlayOneShot explosionSnd", "\"0/1\"", "Animator Pin: Play pinIdle", "Animator Gauge: Play gaugeIdle",
                "SetActive Vatra False", "RESET BOMB", "SLOW DOWN", "text \"0/1\"", "bombPin.aktivirana = false");
        // The countdown between the pull and the explosion logs exactly five ticks.
        Assert.Equal(5, log.Split("PlayOneShot tickSnd").Length - 1);
    }

    [Fact]
    public void BombButtonPullsThePinAndIsRefusedDuringTheCountdown()
    {
        // The second DodajMoon comes during the countdown and is refused with the off sound. The
        // third comes after the reset and plays pinOff2 again.
        var log = Session.Play(Bomb + "send Pin DodajMoon\nwait 2\nsend Pin DodajMoon\nwait 9\nshow bombPin.animRun\nsend Pin DodajMoon\nwait 1");
        InOrder(log, "Animator Pin: Play pinOff2", "PlayOneShot pinSnd1", "Animator Rucka: Play ruckaOn", "PlayOneShot off",
                "explozija u toku", "PlayOneShot explosionSnd", "RESET BOMB", "bombPin.animRun = false", "Animator Pin: Play pinOff2");
    }

    [Fact]
    public void PinNotPulledFarEnoughGoesBack()
    {
        var log = Session.Play(Bomb + "drag Pin -0.5 0\nwait 2\nshow bombPin.aktivirana");
        InOrder(log, "Nije Otkacen", "vraceno na mesto", "Animator Pin: Play pinIdle", "PlayOneShot off", "bombPin.aktivirana = false");
        Assert.DoesNotContain("ruckaOn", log);
    }
}
