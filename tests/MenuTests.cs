/*
 * Checks the menu side of the program. It covers the game mode kept across a scene load, level
 * data parsed from an XML string in PlayerPrefs, the rate prompt counted over app starts, and the
 * free-offers panel reacting to reward-video and share messages. Scene wires FreeOffersScript to
 * the rate menu, the panel, its button and its three offer entries. The start-counting tests pass
 * the same prefs file path to each Session.Play, so stored counters carry from one run to the
 * next. That file is deleted before and after each such test.
 */
using System.IO;
using System.Linq;
using Xunit;

public class MenuTests
{
    // The menu's offers panel and its rate prompt.
    const string Scene = @"
obj RateMenu inactive
obj FreeOffers
obj FreeOffersButton
obj OfferVideo
obj OfferLike
obj OfferRate
obj Offers FreeOffersScript
set Offers.FreeOffersScript.rateMenu RateMenu
set Offers.FreeOffersScript.freeOffers FreeOffers
set Offers.FreeOffersScript.freeOffersButton FreeOffersButton
set Offers.FreeOffersScript.offerVideo OfferVideo
set Offers.FreeOffersScript.offerLike OfferLike
set Offers.FreeOffersScript.offerRate OfferRate
frame
";

    [Fact]
    public void GameModeIsSetAndKeptAcrossScenes()
    {
        // SetGameMode stores 2, and after loading Level the same object is still active, keeps the
        // mode and can still play its audio.
        var log = Session.Play(@"
obj GameMode GameModeSelection
send GameMode SetGameMode 2
load Level
show GameMode
show GameModeSelection.GameMode
send GameMode PlayBackAudio");
        Assert.Contains("LoadScene Level", log);
        Assert.Contains("GameMode: active True", log);
        Assert.Contains("GameModeSelection.GameMode = 2", log);
        Assert.Contains("Sound GameMode: Play aclip", log);
    }

    [Fact]
    public void LevelsAreParsedFromTheXmlInPlayerPrefsOnce()
    {
        // Each generated level has id i, distance 10 + i, ammo 5 + i % 3, score 2i, the timer on
        // for odd i, and time 30 + i.
        string Levels(string tag, int n) => string.Concat(Enumerable.Range(0, n).Select(i =>
            $"<{tag}><id>{i}</id><distance>{10 + i}</distance><ammo>{5 + i % 3}</ammo><score>{2 * i}</score><timer>{i % 2 == 1}</timer><time>{30 + i}</time></{tag}>"));
        string xml = "<levels>" + Levels("pistolLevel", 50) + Levels("rifleLevel", 50) + Levels("sniperLevel", 30) + "</levels>";
        var log = Session.Play($@"
call PlayerPrefs.SetString levelsxml {xml}
call GameModeSelection.ParseXML
call PlayerPrefs.SetString levelsxml <broken
call GameModeSelection.ParseXML");
        // The second ParseXML gets broken XML, yet only one parse is logged, and the values
        // checked below match the first XML.
        Assert.Single(log.Split('\n'), l => l.Contains("Log PARSING XML"));
        Assert.DoesNotContain("? ", log);
        var p = GameModeSelection.pistolLevels[49];
        // For i = 49: distance 59, ammo 5 + 49 % 3 = 6, score 98, timer on since 49 is odd, and
        // time 79. breathMultiplier is not in the XML and reads 1.
        Assert.Equal((59, 6, 98, true, 79, 1f), (p.targetDistance, p.numberOfAmmo, p.reqScore, p.useTimer, p.time, p.breathMultiplier));
        // Rifle level 10 has distance 20 and its timer off since 10 is even; sniper level 29 has
        // time 30 + 29 = 59.
        Assert.Equal(20, GameModeSelection.rifleLevels[10].targetDistance);
        Assert.False(GameModeSelection.rifleLevels[10].useTimer);
        Assert.Equal(59, GameModeSelection.sniperLevels[29].time);
    }

    [Fact]
    public void RatePromptComesAfterThreeCountedStartsAndRatingEndsTheCount()
    {
        string prefs = Path.GetTempFileName();
        // Only the temporary path is kept; deleting the file makes the first Play start with no
        // stored prefs.
        File.Delete(prefs);
        var starts = Enumerable.Range(0, 3).Select(_ => Session.Play(Scene, prefs)).ToList();
        // Three starts show no prompt. The fourth shows it, and Rate then calls the Android Rate
        // method and hides the menu.
        Assert.All(starts, l => Assert.DoesNotContain("SetActive RateMenu True", l));
        var log = Session.Play(Scene + "send Offers Rate", prefs);
        Assert.Contains("SetActive RateMenu True", log);
        Assert.Contains("Android com.unity3d.player.UnityPlayer.currentActivity.Rate()", log);
        Assert.Contains("SetActive RateMenu False", log);
        log = Session.Play(Scene + "call PlayerPrefs.GetInt totalStarts\ncall PlayerPrefs.GetInt rated", prefs);
        Assert.Equal(2, Session.Count(log, "PlayerPrefs.GetInt = 1\n"));   // totalStarts restarted at the prompt, rated
        Assert.Contains("PlayerPrefs.GetInt = 1\n", log);
        File.Delete(prefs);
    }

    [Fact]
    public void DontRateIsRememberedAtTheNextStart()
    {
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        // After three starts, the fourth shows the prompt, and DontRate stores dontRate as 1 for
        // the next start to read.
        for (int i = 0; i < 3; i++) Session.Play(Scene, prefs);
        Assert.Contains("SetActive RateMenu True", Session.Play(Scene + "send Offers DontRate", prefs));
        Assert.Contains("PlayerPrefs.GetInt = 1\n", Session.Play(Scene + "call PlayerPrefs.GetInt dontRate", prefs));
        File.Delete(prefs);
    }

    [Fact]
    public void OffersShowTheVideoWhenThePhoneHasOneAndTheVideoUnlocks()
    {
        var log = Session.Play(Scene + @"
send Offers CheckIfVideoAvailable
send Offers ShowOffers
send Offers IzAS_statusRewardVideo ima
send Offers LikeUs
send Offers ShowOffers
send Offers share_Adroid
send Offers ShowVideoAd
send Offers IzAS_OdgledaoVideo ok
obj Level LevelManagerScript
obj AfterVideo inactive
set Level.LevelManagerScript.afterRewardVideo AfterVideo
obj GameMode GameModeSelection
send GameMode IzAS_statusRewardVideo ima
show Level.LevelManagerScript.hasRewardVideo
send GameMode IzAS_OdgledaoVideo 1");
        // The Android availability check is called first. Before the reward status arrives,
        // ShowOffers hides the video offer; after "ima", LikeUs and a second ShowOffers show it
        // and hide the like offer. A watched video hides the panel and its button. The same
        // messages sent to GameModeSelection set the level manager's flag and show the after-video
        // object.
        Assert.Contains("Android com.unity3d.player.UnityPlayer.currentActivity.ImaLiVideoReward()", log);
        Assert.Matches(@"SetActive OfferVideo False[\s\S]*OpenURL https://www.facebook.com/example.page/[\s\S]*SetActive OfferVideo True\n.*SetActive OfferLike False", log);
        Assert.Contains("currentActivity.Share()", log);
        Assert.Contains("currentActivity.ShowRewardVide0()", log);
        Assert.Matches(@"SetActive FreeOffers False\n.*SetActive FreeOffersButton False", log);
        Assert.Contains("Level.LevelManagerScript.hasRewardVideo = true", log);
        Assert.Contains("SetActive AfterVideo True", log);
    }
}
