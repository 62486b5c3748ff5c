/*
 * Plays AWP, assault rifle and M16 scenes through Session.Play and checks their traces for
 * magazine handling, chambering, fire modes, silencers, the M16 dust cover, the grenade launcher
 * and the ad shown after repeated reloads. Each scene is Session.Gun's shared objects plus SmokeF
 * and the weapon's parts, ending in a frame line. The string constants compose the usual input
 * steps so tests can repeat them with Times. Texts collects every counter value from the trace in
 * order, so several tests compare the whole run of counter changes at once.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Session;

// AWP, assault rifle and M16 with its grenade launcher.
public class RifleTests
{
    static readonly string Common = Gun() + "obj SmokeF parent=Gun\n";
    static readonly string Awp = Common + @"
obj awp_bullets awp_bullets
obj SniperC parent=Gun
obj awp_013_trigger parent=Gun awp_trigger
obj awp_013_clip_full parent=Gun
obj awp_013_clip_button parent=Gun awp_clip_button
obj awp_013_reload_part parent=Gun awp_reload
frame
";
    /// <summary>
    /// fireRate 0.1 sets the automatic rate, which the burst counts below depend on.
    /// </summary>
    static readonly string Assault = Common + @"
obj assault_gui_bullets assault_bullets
obj eff_pucaj_2 parent=Gun
obj as_006_trigger parent=Gun as_trigger
obj as_006_lock parent=Gun as_lock
obj as_006_clip_full parent=Gun as_clip_button
obj as_006_reloading_button parent=Gun as_reload_script
obj as_006_panel parent=Gun
obj as_006_silencer_1 parent=Gun as_silencer
set as_006_trigger.as_trigger.fireRate 0.1
frame
";
    /// <summary>
    /// The grenade starts as a free object at 5,-3 and is handed to the grenade trigger script. The
    /// cev object carries the tag that the dragged grenade is entered into.
    /// </summary>
    static readonly string M16 = Common + @"
obj m16_gui_bullets m16_bullets
obj m16_016_trigger parent=Gun m16_trigger
obj m16_016_lock parent=Gun m16_lock
obj m16_016_reload_part_panel_up parent=Gun m16_panel_up_down_open_close
obj m16_016_reload_part_panel_down parent=Gun
obj m16_016_clip_empty parent=Gun m16_clip_script
obj m16_016_reload_part_button parent=Gun m16_reload_script
obj m16_016_reload_part parent=Gun
obj rel_part parent=Gun m16_grenade_reload
obj ShellPart parent=Gun
obj cev parent=Gun tag=cev
obj m16_016_grenade pos=5,-3 m16_grenade_script
obj m16_016_grenade_trigger parent=Gun m16_grenade_trigger_script
set m16_016_grenade_trigger.m16_grenade_trigger_script.m16_016_grenade m16_016_grenade
set m16_016_trigger.m16_trigger.fireRate 0.1
frame
";
    /// <summary>
    /// The exact call traced when an interstitial ad is shown; the ad tests count it.
    /// </summary>
    const string Ad = "Android com.unity3d.player.UnityPlayer.currentActivity.ShowInterstitial()";
    /// <summary>
    /// A bolt cycle is two taps on the reload part.
    /// </summary>
    const string AwpCycle = "tap awp_013_reload_part\ntap awp_013_reload_part\n";
    const string AwpShot = "hold awp_013_trigger 0.1\nwait 0.3\n" + AwpCycle;
    /// <summary>
    /// Magazine in, then the handle pulled once.
    /// </summary>
    const string AsReady = "tap as_006_clip_full\ntap as_006_reloading_button\n";
    const string M16Ready = "tap m16_016_clip_empty\ntap m16_016_reload_part_button\n";
    /// <summary>
    /// A right swipe opens the breech, the grenade clone is entered into cev and dragged, and after
    /// 1 s a left swipe closes it. Launch adds a pull, a reopening that throws out the shell, the
    /// grenade's UnistiME message and the final close, so the launch can be repeated.
    /// </summary>
    const string Grenade = "swipe rel_part 100 0\nenter m16_016_grenade(Clone) cev\ndrag m16_016_grenade(Clone) 1 1\nwait 1\nswipe rel_part -100 0\n";
    const string Launch = Grenade + "hold m16_016_grenade_trigger 0.1\nwait 0.7\nswipe rel_part 100 0\nwait 0.3\nsend m16_016_grenade(Clone) UnistiME\nwait 0.6\nswipe rel_part -100 0\n";

    /// <summary>
    /// The lazy .*? keeps each match inside one quoted value.
    /// </summary>
    static string[] Texts(string log) => Regex.Matches(log, "txt_bullets_num: \"(.*?)\"").Select(m => m.Groups[1].Value).ToArray();

    // ---- AWP ----
    [Fact]
    public void AwpMagazineOutKeepsTheChamberedRound()
    {
        // The trace must show exactly four counter values. After the starting 0/5 and the
        // magazine's 5/5, removing the magazine leaves the chambered 1/5, and putting it back
        // shows 6/5.
        var log = Session.Play(Awp + "tap awp_013_clip_button\n" + AwpCycle + "tap awp_013_clip_button\ntap awp_013_clip_button");
        Assert.Equal(new[] { "0/5", "5/5", "1/5", "6/5" }, Texts(log));
    }

    [Fact]
    public void AwpBoltChambersThenEjectsALiveRound()
    {
        // The second cycle throws out the chambered live round, so the forward motion plays twice
        // and the counter drops to 4/5.
        var log = Session.Play(Awp + "tap awp_013_clip_button\n" + AwpCycle + AwpCycle + "wait 0.5");
        Assert.Equal(2, Count(log, "Play awp_reload_part_fwd"));
        Assert.Contains("Particles Meci: Emit 1", log);
        Assert.Equal(new[] { "0/5", "5/5", "4/5" }, Texts(log));
    }

    [Fact]
    public void AwpFiresOncePerBoltCycleToEmpty()
    {
        // Worked count with five rounds: the first cycle chambers one, the first hold fires, and
        // the second hold only clicks because the bolt has not cycled. The next cycle chambers
        // again, and the five AwpShots fire the four rounds left before the fifth finds the
        // chamber empty, giving five GunShots in all.
        var log = Session.Play(Awp + "tap awp_013_clip_button\n" + AwpCycle + "hold awp_013_trigger 0.1\nhold awp_013_trigger 0.1\n"
                                + AwpCycle + Times(5, AwpShot));
        Assert.Equal(5, Count(log, "PlayOneShot GunShot"));
        Assert.Contains("PlayOneShot Locked", log);
        Assert.Contains("Particles SniperC: Play", log);
        Assert.Equal("0/5", Texts(log).Last());
    }

    [Fact]
    public void AwpAdAfterFourMagazines()
    {
        // Four rounds of insert, cycle, five shots and removal give 20 shots and exactly one ad.
        var log = Session.Play(Awp + Times(4, "tap awp_013_clip_button\n" + AwpCycle + Times(5, AwpShot) + "tap awp_013_clip_button\n"));
        Assert.Equal(20, Count(log, "PlayOneShot GunShot"));
        Assert.Equal(1, Count(log, Ad));
    }

    // ---- assault rifle ----
    [Fact]
    public void AssaultSelectorStepsLockedSemiAutoRound()
    {
        // The selector steps locked, semi, auto, semi, locked. The hold before the first tap
        // clicks Locked. A 0.5 s hold in semi fires once (29/30), and in auto at fireRate 0.1 it
        // fires four more (25/30).
        var log = Session.Play(Assault + AsReady + "hold as_006_trigger 0.3\ntap as_006_lock\nhold as_006_trigger 0.5\nshow txt_bullets_num\n"
                                + "tap as_006_lock\nhold as_006_trigger 0.5\nshow txt_bullets_num\ntap as_006_lock\ntap as_006_lock");
        Assert.Equal(new[] { "as_locked_semi_mode", "as_semi_auto_mode", "as_auto_semi_mode", "as_semi_locked_mode" },
            Regex.Matches(log, @"as_006_lock: Play (\S+)").Select(m => m.Groups[1].Value));
        // Searching only before the first mode change checks that the Locked click came while the
        // selector was still locked.
        Assert.Contains("PlayOneShot Locked", log.Substring(0, log.IndexOf("as_locked_semi_mode")));
        Assert.Contains("text \"29/30\"", log);   // semi: one shot per press
        Assert.Contains("text \"25/30\"", log);   // auto: a burst
    }

    [Fact]
    public void AssaultMagazineOutKeepsTheChamberedRound()
    {
        var log = Session.Play(Assault + AsReady + "tap as_006_clip_full\ntap as_006_clip_full");
        // Same sequence as the AWP with a 30-round magazine: the chambered round stays when the
        // magazine is out, so reinserting shows 31/30.
        Assert.Equal(new[] { "0/30", "30/30", "1/30", "31/30" }, Texts(log));
    }

    [Fact]
    public void AssaultHandleChambersThenEjectsALiveRound()
    {
        // AsReady has already pulled the handle once, so this second pull ejects a live round and
        // the counter drops to 29/30.
        var log = Session.Play(Assault + AsReady + "tap as_006_reloading_button\nwait 1");
        Assert.Contains("Particles Meci: Emit 1", log);
        Assert.Equal(new[] { "0/30", "30/30", "29/30" }, Texts(log));
    }

    [Fact]
    public void AssaultFullAutoFiresToEmptyThenClicks()
    {
        // Two selector taps reach auto. A 4 s hold at fireRate 0.1 empties all thirty rounds, and
        // the 0.2 s hold after it must only click.
        var log = Session.Play(Assault + AsReady + "tap as_006_lock\ntap as_006_lock\nhold as_006_trigger 4\nhold as_006_trigger 0.2");
        Assert.Equal(30, Count(log, "PlayOneShot GunShot"));
        Assert.Equal("0/30", Texts(log).Last());
        // Searching from the last GunShot checks that the click follows the final shot.
        Assert.Contains("PlayOneShot Locked", log.Substring(log.LastIndexOf("GunShot")));
    }

    [Fact] // the silencer dragged on is the one the rifle fires with
    public void AssaultSilencerDraggedOnMakesASilencedShot()
    {
        // A Silencer with dragGO is entered into cev2, which carries the cev tag. After 3 s it is
        // fitted, and the shot that follows must be silenced.
        var log = Session.Play(Assault + AsReady + "tap as_006_lock\nobj Silencer dragGO\nobj cev2 tag=cev\nenter Silencer cev2\ndrag Silencer 1 1\nwait 3\nhold as_006_trigger 0.2");
        Assert.Contains("PlayOneShot Silenced_Shot", log);
    }

    [Fact]
    public void AssaultSilencerFitsBlocksFireWhileMovingThenSilences()
    {
        // While the silencer is still moving on, the 0.2 s hold fires nothing. After 1 s the fit
        // is done and the next hold fires silenced. The second tap takes the silencer off with the
        // reversed crossfade.
        var log = Session.Play(Assault + AsReady + "tap as_006_lock\ntap as_006_silencer_1\nhold as_006_trigger 0.2\nwait 1\n"
                                + "hold as_006_trigger 0.2\ntap as_006_silencer_1\nwait 0.5");
        Assert.Contains("CrossFade sil (speed 1.5)", log);
        Assert.Contains("CrossFade sil (speed -1.5)", log);
        Assert.Contains("PlayOneShot silencer_reverse", log);
        Assert.DoesNotContain("GunShot", log);
        Assert.Equal(1, Count(log, "PlayOneShot Silenced_Shot"));
    }

    [Fact]
    public void AssaultFiresAfterTheSceneReloadsMidSilencerFit()
    {
        // The load line comes while the fit is still moving, and the scene is then built again.
        // Its rifle must fire an ordinary GunShot.
        var log = Session.Play(Assault + "tap as_006_silencer_1\nload Assault\n" + Assault + AsReady + "tap as_006_lock\nhold as_006_trigger 0.2");
        Assert.Contains("PlayOneShot GunShot", log);
    }

    [Fact]
    public void AssaultAdAfterFourMagazines()
    {
        // The selector is set to auto once, then four magazines are emptied by 4 s holds: 120
        // shots and one ad.
        var log = Session.Play(Assault + "tap as_006_lock\ntap as_006_lock\n" + Times(4, AsReady + "hold as_006_trigger 4\ntap as_006_clip_full\n"));
        Assert.Equal(120, Count(log, "PlayOneShot GunShot"));
        Assert.Equal(1, Count(log, Ad));
    }

    // ---- M16 ----
    [Fact]
    public void M16SafetyOpensAndClosesTheDustCover()
    {
        // Moving the safety to fire hides the upper panel. The second tap, back to safe, plays
        // fire-safe, and the hold after it only clicks.
        var log = Session.Play(M16 + M16Ready + "tap m16_016_lock\ntap m16_016_lock\nhold m16_016_trigger 0.2");
        Assert.Contains("Play m16_safe-fire", log);
        Assert.Contains("SpriteRenderer m16_016_reload_part_panel_up: hidden", log);
        Assert.Contains("Play m16_fire-safe", log);
        Assert.Contains("PlayOneShot Locked", log);
        Assert.DoesNotContain("GunShot", log);
    }

    [Fact]
    public void M16ClosedDustCoverStopsFire()
    {
        // A tap on the upper panel closes the cover and the hold fires nothing. Once the cover is
        // reopened, even a 0.05 s hold fires.
        var log = Session.Play(M16 + M16Ready + "tap m16_016_lock\ntap m16_016_reload_part_panel_up\nhold m16_016_trigger 0.2\n"
                                + "tap m16_016_reload_part_panel_up\nhold m16_016_trigger 0.05");
        // The last "hidden" line marks the reopening and splits the trace into before and after.
        int reopen = log.LastIndexOf("m16_016_reload_part_panel_up: hidden");
        Assert.DoesNotContain("GunShot", log.Substring(0, reopen));
        Assert.Contains("PlayOneShot GunShot", log.Substring(reopen));
    }

    [Fact]
    public void M16MagazineOutKeepsTheChamberedRound()
    {
        var log = Session.Play(M16 + M16Ready + "tap m16_016_clip_empty\ntap m16_016_clip_empty");
        Assert.Equal(new[] { "0/30", "30/30", "1/30", "31/30" }, Texts(log));
    }

    [Fact]
    public void M16HandleEjectsALiveRoundWithTheCoverOpen()
    {
        // This first extra pull comes with the cover closed and ejects nothing. After the safety
        // opens the cover, the next pull ejects exactly one live round, leaving 29/30.
        var log = Session.Play(M16 + M16Ready + "tap m16_016_reload_part_button\ntap m16_016_lock\ntap m16_016_reload_part_button\nwait 1.2");
        Assert.Equal(1, Count(log, "Particles Meci: Emit 1"));
        Assert.Equal(new[] { "0/30", "30/30", "29/30" }, Texts(log));
    }

    [Fact]
    public void M16FiresToEmptyThenClicks()
    {
        // A 4 s hold at fireRate 0.1 empties thirty rounds; the next hold must only click.
        var log = Session.Play(M16 + M16Ready + "tap m16_016_lock\nhold m16_016_trigger 4\nhold m16_016_trigger 0.2");
        Assert.Equal(30, Count(log, "PlayOneShot GunShot"));
        Assert.Equal("0/30", Texts(log).Last());
        Assert.Contains("PlayOneShot Locked", log.Substring(log.LastIndexOf("GunShot")));
    }

    [Fact]
    public void M16AdAfterFourMagazines()
    {
        // The safety is moved to fire once, then four magazines are emptied: 120 shots and one ad.
        var log = Session.Play(M16 + "tap m16_016_lock\n" + Times(4, M16Ready + "hold m16_016_trigger 4\ntap m16_016_clip_empty\n"));
        Assert.Equal(120, Count(log, "PlayOneShot GunShot"));
        Assert.Equal(1, Count(log, Ad));
    }

    // ---- M16 grenade launcher ----
    [Fact]
    public void GrenadeBreechOpensAndClosesBySwipe()
    {
        // A left swipe with the breech shut only clicks. The right swipe opens the breech, logging
        // DESNO, and the next left swipe closes it with the crossfade at speed -1.
        var log = Session.Play(M16 + "swipe rel_part -100 0\nswipe rel_part 100 0\nswipe rel_part -100 0");
        Assert.Contains("PlayOneShot Locked", log.Substring(0, log.IndexOf("DESNO")));
        Assert.Contains("CrossFade rel_part_back (speed 1)", log);
        Assert.Contains("CrossFade rel_part_back (speed -1)", log);
    }

    [Fact]
    public void GrenadeLoadsOnlyIntoTheOpenBreech()
    {
        // The first drop comes with the breech shut and is refused with a click. The Grenade steps
        // then load it, and the tap on the loaded grenade must not click.
        var log = Session.Play(M16 + "enter m16_016_grenade(Clone) cev\ndrag m16_016_grenade(Clone) 1 1\n" + Grenade + "tap m16_016_grenade(Clone)\nshow m16_grenade_script.granade_loaded");
        int open = log.IndexOf("DESNO");
        Assert.Contains("PlayOneShot Locked", log.Substring(0, open));
        Assert.Contains("Play GranUlazi", log.Substring(open));
        Assert.DoesNotContain("PlayOneShot Locked", log.Substring(open));  // the loaded grenade takes no more touches
        Assert.Contains("m16_grenade_script.granade_loaded = true", log);
    }

    [Fact]
    public void GrenadeFiresEjectsItsShellAndTheNextAppears()
    {
        // The trigger hold is put in before the close, while the breech is still open, so it must
        // click before the real shot. The rest of Launch then fires, throws out the shell and
        // destroys the grenade.
        var log = Session.Play(M16 + Grenade.Replace("swipe rel_part -100 0\n", "hold m16_016_grenade_trigger 0.1\nswipe rel_part -100 0\n")
                                + Launch.Substring(Grenade.Length));
        Assert.Equal(1, Count(log, "PlayOneShot GunShot"));
        Assert.Contains("PlayOneShot Locked", log.Substring(0, log.IndexOf("GunShot")));  // breech open
        Assert.Contains("Play shell_out", log);
        Assert.Equal(2, Count(log, "Instantiate m16_016_grenade(Clone)"));
        // The spent grenade must be destroyed before its replacement is instantiated.
        Assert.True(log.IndexOf("Destroy m16_016_grenade(Clone)") < log.LastIndexOf("Instantiate m16_016_grenade(Clone)"));
    }

    [Fact]
    public void GrenadeAdAfterFourLaunches()
    {
        // Three launches show no ad; the fourth launch shows exactly one.
        var three = Session.Play(M16 + Times(3, Launch));
        Assert.DoesNotContain(Ad, three);
        var four = Session.Play(M16 + Times(4, Launch));
        Assert.Equal(4, Count(four, "Play shell_out"));
        Assert.Equal(1, Count(four, Ad));
    }
}
