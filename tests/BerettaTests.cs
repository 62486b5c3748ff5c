using Xunit;

public class BerettaTests
{
    const string Scene = @"
obj _init main_init
obj MasterParent shakeRotate
obj txt_bullets_num Text
obj bereta_gui_bullets bereta_bullets
obj Gun parent=MasterParent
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
";

    [Fact]
    public void LoadedChamberedAndUnlockedBerettaFires()
    {
        var log = Session.Play(Scene + @"
tap be_004_clip_full
tap be_004_reload_part
tap be_004_lock
hold be_004_trigger 0.1
wait 0.3");
        Assert.Contains("PlayOneShot GUN_FIRE", log);
        Assert.Contains("Text txt_bullets_num: \"8/9\"", log);
    }
}
