/*
 * Plays the shooting mini-games (balloons, ducks, moles and zombies) plus clouds and breath sway,
 * with a Beretta aimed at AimPos, then checks the log for hits, scores and positions. Scene tags
 * the gun Sniper and hands the gun, its GunScript and AimPos to LevelManagerScript; AimPos sits at
 * (0, 0.5) under the gun. Level puts a seed line first, appends the targets, and loads, chambers
 * and unlocks the pistol before the test lines run. Shot is a short trigger hold and wait.
 * Positions asserted to two decimals depend on that seed and on the waits.
 */
using Xunit;
using static Session;

public class MiniGameTests
{
    // A level: its manager and a Beretta (tagged Sniper for the breath sway) with the aim on it (at 0,0.5).
    static readonly string Scene = Beretta("tag=Sniper GunScript") + @"
obj AimPos parent=Gun pos=0,0.5
obj Level LevelManagerScript
set Level.LevelManagerScript.gun Gun
set Level.LevelManagerScript.aimPos AimPos
set Level.LevelManagerScript.gunScript Gun
";
    const string Shot = "\nhold be_004_trigger 0.1\nwait 0.1";

    // The level with its targets, the Beretta loaded, chambered and unlocked, then the lines.
    static string Level(int seed, string targets, string lines) =>
        Session.Play("seed " + seed + Scene + targets + "\ntap be_004_clip_full\ntap be_004_reload_part\ntap be_004_lock\n" + lines);

    const string Balloons = @"
obj P0
obj B1 inactive BoxCollider2D BallonTargetScript
obj Spawner BalloonSpawner
set Spawner.BalloonSpawner.ballons B1
set Spawner.BalloonSpawner.ballooonSpawnPositions P0,P0,P0,P0,P0,P0,P0,P0,P0,P0,P0,P0,P0,P0,P0,P0
";

    [Fact]
    public void BalloonRisesAndABerettaShotAtTheAimPopsIt()
    {
        var log = Level(1, Balloons, "wait 1\nshow B1" + Shot + "\nwait 1.3");
        Assert.Contains("SetActive B1 True", log);
        // After one second the balloon is active at x 0, with y just above 0 and still below the
        // aim at y 0.5.
        Assert.Matches(@"B1: active True, position \(0\.00, 0\.0[1-9]", log);   // drifting up
        Assert.Contains("PlayOneShot GUN_FIRE", log);
        Assert.Contains("SetActive B1 False", log);
        Assert.Contains("Log Combo: 1 Score: 1", log);
        Assert.Contains("Instantiate particles(Clone)", log);
        Assert.Contains("Destroy particles(Clone)", log);
    }

    [Fact]
    public void RedBalloonTakesThreeHitsAndAShotBesideItMisses()
    {
        // The first shot goes to (5, 5), far from the balloon, and misses. Two hits then leave the
        // score at 0, and only the third pops the balloon for 3.
        var log = Level(2, Balloons, "set AimPos.Transform.localPosition 5,5" + Shot + "\nset AimPos.Transform.localPosition 0,0.5" + Shot + Shot +
                                     "\nshow Level.LevelManagerScript.score" + Shot + "\nshow Level.LevelManagerScript.score");
        // Each hit moves the balloon on from red through the next colour to the last.
        InOrder(log, "B1: color RGBA(1.00, 0.00, 0.00", "B1: color RGBA(1.00, 0.00, 1.00", "B1: color RGBA(1.00, 0.92");
        Assert.Contains("Level.LevelManagerScript.score = 0", log);
        Assert.Contains("Level.LevelManagerScript.score = 3", log);
    }

    [Fact]
    public void DuckFliesOffAndOneShotDownsIt()
    {
        var log = Level(1, @"
obj DuckPos
obj DuckTo parent=DuckPos pos=3,3
obj D1 inactive BoxCollider2D DuckScript
obj Ducks DuckManager
set Ducks.DuckManager.duckPos DuckPos
set Ducks.DuckManager.ducks D1
set Ducks.DuckManager.spawnTime 5", "wait 0.1\nshow D1" + Shot + "\nwait 0.1");
        // The force has equal x and y components, matching DuckTo at (3, 3) on the diagonal from
        // DuckPos.
        Assert.Contains("Rigidbody2D D1: AddForce (1.32, 1.32)", log);
        Assert.Matches(@"D1: active True, position \(0\.2", log);
        Assert.Contains("Log Combo: 1 Score: ", log);
        Assert.Contains("Instantiate particles(Clone)", log);
    }

    [Fact]
    public void MoleRisesAndIsShotWhileUp()
    {
        var log = Level(1, @"
obj M1 pos=0,-0.5 BoxCollider2D MoleScript
obj UpPos parent=M1 pos=0,1
obj Moles MoleManager
set Moles.MoleManager.moles M1
set Moles.MoleManager.minMoles 1
set Moles.MoleManager.maxMoles 2
set Moles.MoleManager.minMoleWaitTime 1
set Moles.MoleManager.maxMoleWaitTime 1
set Moles.MoleManager.moveSpeed 2
set Moles.MoleManager.minSpawnTime 3
set Moles.MoleManager.maxSpawnTime 3", "wait 0.5\nshow M1" + Shot);
        Assert.Contains("SetActive M1 True", log);
        // Starting at y -0.5 with UpPos one unit above, a speed of 2 covers that unit in 0.5 s.
        // After the wait the mole is up at y 0.5 and can be hit.
        Assert.Contains("M1: active True, position (0.00, 0.50, 0.00)", log);
        Assert.Contains("Log Combo: 1 Score: 3", log);
        Assert.Contains("SetActive M1 False", log);
    }

    [Fact]
    public void ZombieWalksInAndFallsAfterItsHits()
    {
        var log = Level(1, @"
obj Z1 inactive BoxCollider2D ZombieScript
obj ZOff pos=-0.5,0.5
obj ZStart pos=2,0.5
obj ZEnd pos=5,0.5
obj Zombies ZombieSpawner
set Zombies.ZombieSpawner.zombies Z1
set Zombies.ZombieSpawner.zombieOffPos ZOff
set Zombies.ZombieSpawner.zombieStartPos ZStart
set Zombies.ZombieSpawner.zombieEndPos ZEnd
set Zombies.ZombieSpawner.zombieSpeed 1
set Zombies.ZombieSpawner.maxScale 2", "wait 0.3\nshow Z1" + Shot + Shot + Shot);
        // After 0.3 s the zombie is still walking in from ZOff. Three hits give score 3 and switch
        // it off.
        Assert.Contains("Z1: active True, position (-0.18", log);   // walking in from -0.5
        Assert.Contains("Log Combo: 1 Score: 3", log);
        Assert.Contains("SetActive Z1 False", log);
    }

    [Fact]
    public void CloudsTakeTheLevelsColourDriftAndFollowEachOther()
    {
        var log = Session.Play("seed 1" + Scene + @"
set Level.LevelManagerScript.precisionLevelID 15
obj Sky CloudManagerScript
obj Left pos=-5,3
obj Right pos=5,4
obj C1 parent=Sky inactive CloudsScript
obj C2 parent=Sky inactive CloudsScript
obj C3 parent=Sky inactive CloudsScript
obj C4 parent=Sky inactive CloudsScript
set Sky.CloudManagerScript.clouds C1,C2,C3,C4
set Sky.CloudManagerScript.leftPosition Left
set Sky.CloudManagerScript.rightPosition Right
set Sky.CloudManagerScript.cloudSprites s1,s2,s3
set Sky.CloudManagerScript.bridgeColor 1,1,1
set Sky.CloudManagerScript.roadColor 0.5,0.5,0.5
set Sky.CloudManagerScript.desertColor 1,0.8,0.6
frame
show C1
wait 2
show C1
wait 45");
        // Level ID 15 takes roadColor, so the clouds get grey 0.5. Over two seconds C1 drifts from
        // x -3.36 to -2.91, and 45 s later it is switched off and C2 switched on.
        Assert.Contains("SpriteRenderer C1: color RGBA(0.50, 0.50, 0.50, 1.00)", log);
        Assert.Matches(@"C1: active True, position \(-3\.36, 3\.00.*\n.*C1: active True, position \(-2\.91, 3\.06", log);
        Assert.Contains("SetActive C1 False", log);
        Assert.Contains("SetActive C2 True", log);
    }

    [Fact]
    public void BreathSwaysASniperNarrowlyOrItsAimWhenShown()
    {
        // Sway builds the level with an Aim object that is active or inactive per its argument. It
        // starts the breath movement, then after two seconds shows the gun and AimPos.
        string Sway(string aim) => Session.Play("seed 1" + Scene + "obj Aim " + aim + "\nset Level.LevelManagerScript.aim Aim\nobj Breath BreathBarScript\nsend Breath MoveAim\nwait 2\nshow Gun\nshow AimPos");
        Assert.Matches(@"Gun: active True, position \(-0\.04, -0\.06", Sway("inactive"));   // within the sniper's ±0.25
        var log = Sway("");
        // With the aim shown, the gun stays put and AimPos moves instead, from (0, 0.5) to about
        // (-0.04, 0.44).
        Assert.Contains("Gun: active True, position (0.00, 0.00", log);
        Assert.Contains("AimPos: active True, position (-0.04, 0.44", log);
    }
}
