using Xunit;

public class MiniGameTests
{
    // A level: its manager, the gun with the aim on it (at 0,0.5), and the shot hook called directly.
    const string Scene = @"
obj Level LevelManagerScript
obj Gun GunScript
obj AimPos parent=Gun pos=0,0.5
set Level.LevelManagerScript.gun Gun
set Level.LevelManagerScript.aimPos AimPos
set Level.LevelManagerScript.gunScript Gun
";
    const string Shot = "\ncall _initScript_globalVar.a_PucajnEfekti";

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
        var log = Session.Play(@"
seed 1
obj _init main_init
obj MasterParent shakeRotate
obj txt_bullets_num Text
obj bereta_gui_bullets bereta_bullets
obj Gun parent=MasterParent GunScript
obj AimPos parent=Gun pos=0,0.5
obj eff_pucaj parent=Gun
obj be_004_trigger parent=Gun be_trigger
obj be_004_lock parent=Gun be_lock_script
obj be_004_clip_full parent=Gun be_clip_script
obj be_004_reload_part parent=Gun tag=be_reload_part be_reload_script
obj be_004_back_trigger parent=Gun be_back_trigger
obj Caure
obj CauraCev
obj BulletSprite
obj Meci
obj Level LevelManagerScript
set Level.LevelManagerScript.gun Gun
set Level.LevelManagerScript.aimPos AimPos
" + Balloons + @"
tap be_004_clip_full
tap be_004_reload_part
tap be_004_lock
wait 1
show B1
hold be_004_trigger 0.1
wait 1.3
show Level.LevelManagerScript.score");
        Assert.Contains("SetActive B1 True", log);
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
        var log = Session.Play("seed 2" + Scene + Balloons + "\nwait 0.2\nset AimPos.Transform.localPosition 5,5" + Shot +
                               "\nset AimPos.Transform.localPosition 0,0.5" + Shot + Shot + "\nshow Level.LevelManagerScript.score" + Shot +
                               "\nshow Level.LevelManagerScript.score");
        Assert.Matches(@"color RGBA\(1\.00, 0\.00, 0\.00.*\n.*color RGBA\(1\.00, 0\.00, 1\.00.*\n.*color RGBA\(1\.00, 0\.92", log);
        Assert.Contains("Level.LevelManagerScript.score = 0", log);
        Assert.Contains("Level.LevelManagerScript.score = 3", log);
    }
}
