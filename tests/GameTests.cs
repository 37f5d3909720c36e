/*
 * Plays the example game end to end through the Play helper. Start builds the scene, and Do runs
 * text commands such as click, press, release, touch and wait and returns what they printed. Text,
 * Shown and Item read back the screen. Progress lives in PlayerPrefs, so tests that need a saved
 * state write it first and call Start(true), which keeps those values, while plain Start() is used
 * where no saved state is needed. Ad services are simulated by flags on the SDK singletons, and a
 * video fails until a test sets ready or a video state.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Jobs 1-13: the game as the player meets it, through the example's scene and commands.
public class GameTests
{
    /// <summary>
    /// The message a test expects when a rewarded video is asked for while no ad is ready.
    /// </summary>
    const string AdFailed = "The video was skipped or could not play";
    /// <summary>
    /// The line that the stub's Application.OpenURL prints for the store page, so a test can find
    /// it in the output of Play.Do or Play.Out.
    /// </summary>
    const string StorePage = "OpenURL market://details?id=com.example.puzzle";

    [Fact]
    public void StartScreenShowsTitleVersionMusicAndAsksForBanner()
    {
        Play.Start();
        Assert.Equal("Puzzle", Play.Text("gameTitle"));
        Assert.Equal("v1.0", Play.Text("versionText"));
        AudioSource music = Singleton<SoundManager>.Instance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal("Sound/bgm1", music.clip.name);
        // With Admob on, going from the start button to the main menu leaves the banner named
        // defaultBanner requested.
        Singleton<SDKManager>.Instance.Admob = true;
        Play.Do("click button_start", "click buttonMain");
        Assert.Equal("defaultBanner", Singleton<AdmobSDK>.Instance.banner);
    }

    [Fact]
    public void InfoScreenShowsNameAndVersionOpensTheGroupAndCloses()
    {
        Play.Start();
        Play.Do("click button_info");
        Assert.Equal("Puzzle v1.0", Play.Text("nameVersionText"));
        // The QQ button's output is matched only on the group page prefix.
        Assert.Contains("OpenURL https://jq.qq.com/", Play.Do("click buttonQQ"));
        Play.Do("click buttonClose");
        Assert.False(Play.Shown("nameVersionText"));
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Play.Start();
        Assert.Contains(StorePage, Play.Do("click button_rate"));
        // The level component opens the same store page directly, and Play.Out captures what it
        // prints.
        EventOpenCurGameOnMarket rate = new GameObject("rate").AddComponent<EventOpenCurGameOnMarket>();
        Assert.Contains(StorePage, Play.Out(rate.OpenCurGameOnMarket));
    }

    [Fact]
    public void LevelListOpensUpToTheSavedMaximumWithStarsAndLocksTheRest()
    {
        // Clearing first and then calling Start(true) makes the game read exactly these saved
        // values: maximum level 3, three stars on level 1 and one star on level 2.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("CurGameLevel", 3);
        PlayerPrefs.SetInt("LEVEL_STAR_1", 3);
        PlayerPrefs.SetInt("LEVEL_STAR_2", 1);
        GameCtrl game = Play.Start(true);
        Play.Do("click button_start", "wait 0.2");
        Assert.Equal(30, game.levelPanel.gridTsf.childCount);
        // 4 is the saved 3 + 1 stars; 90 is 30 levels times three stars each.
        Assert.Equal("(4/90)", Play.Text("totalStarText"));
        Assert.Equal("2", Play.Item(2).levelText.text);
        Assert.True(Play.Item(2).stars[0].activeSelf);
        Assert.False(Play.Item(2).stars[1].activeSelf);
        // Level 3, the saved maximum, is open. Level 4, the next one, is locked but offers a
        // video, and level 5 is locked without one.
        Assert.False(Play.Item(3).lockObj.activeSelf);
        Assert.True(Play.Item(4).lockObj.activeSelf && Play.Item(4).videoObj.activeSelf);
        Assert.True(Play.Item(5).lockObj.activeSelf);
        Assert.False(Play.Item(5).videoObj.activeSelf);
        Assert.False(game.levelPanel.guideMask.activeSelf);
        // Clicking a locked level beyond the video one leaves the game in the menu state.
        Play.Do("click button 5");
        Assert.Equal(EGameState.Menu, game.gameState);
        Play.Do("click buttonMain");
        Assert.True(Play.Shown("button_start"));
    }

    [Fact]
    public void FirstRunGuidesAndTheNextLevelUnlocksOnlyByAFinishedVideo()
    {
        GameCtrl game = Play.Start();
        Play.Do("click button_start", "wait 0.2");
        // With no saved progress, the list shows the guide mask and arrows on levels 1 and 2.
        Assert.True(game.levelPanel.guideMask.activeSelf);
        Assert.True(Play.Item(1).guideArrowLevel1.activeSelf);
        Assert.True(Play.Item(2).guideArrowLevel2.activeSelf);
        // No ad is ready yet, so the video fails, the failure message shows, and level 2 stays
        // locked with the maximum still 1.
        Play.Do("click button 2");
        Assert.Equal(AdFailed, Play.Text("messageTipText"));
        Assert.Equal(1, game.CurMaxLevelId);
        // Marking Unity Ads ready lets the same click finish a video, which raises the maximum to
        // 2 and clears the guide.
        Singleton<UnityAdsSDK>.Instance.ready = true;
        Play.Do("click button 2");
        Assert.Equal(2, game.CurMaxLevelId);
        Assert.False(Play.Item(2).lockObj.activeSelf);
        Assert.False(game.levelPanel.guideMask.activeSelf);
    }

    [Fact]
    public void LevelPlaysWithGuideTimerWarningAndIsLostAtZero()
    {
        GameCtrl game = Play.Start();
        Play.Do("click button_start", "click button 1", "wait 1");
        Assert.Equal("Level 1", Play.Text("levelText"));
        // Level 1 starts the unit at (-4, -2); the replay tests below expect the same point.
        Assert.Equal("(-4.00, -2.00, 0.00)", game.curUnit.transform.position.ToString());
        Assert.True(Play.Shown("guideTip"));
        Assert.Equal(1f, game.playPanel.timeBar.fillAmount);
        // After the guide closes and two seconds pass, the clock reads 59 and the warning tween on
        // the bar is still off.
        Play.Do("click closeGuideBtn", "wait 2");
        Assert.Equal("Time:59", Play.Text("timeText"));
        Assert.False(game.playPanel.barBgTweenColor.enabled);
        // 41 seconds later the bar's colour tween is on and has moved the colour off white; 18
        // more seconds use up the time and the level is lost.
        Play.Do("wait 41");
        Assert.True(game.playPanel.barBgTweenColor.enabled);
        Assert.NotEqual(Color.white, game.playPanel.barBg.color);
        Play.Do("wait 18");
        Assert.Equal("failure", Play.Text("resultText"));
        Assert.True(Play.Shown("buttonRestart"));
    }

    [Fact]
    public void UnitWalksBothWaysJumpsAndStandsStillWithMovementOff()
    {
        GameCtrl game = Play.Start();
        Play.Level(1);
        Transform unit = game.curUnit.transform;
        // Holding right for 0.5 s moves the unit from x -4 past -3; the shorter left press then
        // brings it back some way.
        Play.Do("press rightButtonPress", "wait 0.5", "release rightButtonPress");
        float right = unit.position.x;
        Assert.True(right > -3f);
        Play.Do("press leftButtonPress", "wait 0.2", "release leftButtonPress");
        Assert.True(unit.position.x < right);
        // 0.1 s after a jump the unit is above -1.5, and a second later it is back on the ground
        // at y -2, to three decimals.
        Play.Do("click jumpButton", "wait 0.1");
        Assert.True(unit.position.y > -1.5f);
        Play.Do("wait 1");
        Assert.Equal(-2f, unit.position.y, 3);
        // A new control component with mEnable false is enough to freeze the unit and stop its
        // animation; it is given no reference to the unit.
        new GameObject("control").AddComponent<EventSetUnitControl>().mEnable = false;
        float x = unit.position.x;
        Play.Do("press rightButtonPress", "wait 0.2", "release rightButtonPress");
        Assert.Equal(x, unit.position.x);
        Assert.False(game.curUnitAnimation.enabled);
    }

    [Fact]
    public void ReplayBackToStartAndSoundOffAndOn()
    {
        GameCtrl game = Play.Start();
        Play.Level(1);
        // Replay after walking puts the unit back on its start point and counts one replay.
        Play.Do("press rightButtonPress", "wait 0.3", "release rightButtonPress", "click buttonReplay");
        Assert.Equal("(-4.00, -2.00, 0.00)", game.curUnit.transform.position.ToString());
        Assert.Equal(1, game.playPanel.replayCount);
        AudioSource music = Singleton<SoundManager>.Instance.GetComponent<AudioSource>();
        // The audio button toggles SoundManager.SoundOpen, stops or restarts the music and swaps
        // the button's sprite.
        Play.Do("click buttonAudio");
        Assert.False(Singleton<SoundManager>.Instance.SoundOpen);
        Assert.False(music.isPlaying);
        Assert.Same(game.playPanel.spriteAudioClose, game.playPanel.buttonAudioImage.sprite);
        Play.Do("click buttonAudio");
        Assert.True(music.isPlaying);
        Assert.Same(game.playPanel.spriteAudioOpen, game.playPanel.buttonAudioImage.sprite);
        Play.Do("click buttonMain");
        Assert.True(Play.Shown("button_start"));
        // Going to the main menu also hides the unit.
        Assert.False(game.curUnit.gameObject.activeSelf);
    }

    [Fact]
    public void TipStaysLockedUntilAVideoFinishes()
    {
        GameCtrl game = Play.Start();
        Play.Level(1);
        // The tip panel opens locked: the lock image shows and the tip text stays hidden until a
        // video completes.
        Play.Do("click buttonTip");
        Assert.True(Play.Shown("lockImage"));
        Assert.False(Play.Shown("tipText"));
        Play.Do("click freeTipButton");
        Assert.Equal(AdFailed, Play.Text("messageTipText"));
        Singleton<UnityAdsSDK>.Instance.ready = true;
        Play.Do("click freeTipButton");
        Assert.Equal("Walk to the goal before the time runs out.", Play.Text("tipText"));
        Assert.False(Play.Shown("lockImage"));
        Play.Do("click buttonClose");
        Assert.False(game.tipPanel.IsShow());
    }

    [Fact]
    public void GoalWinsWithStarsSavesProgressAndMovesOn()
    {
        GameCtrl game = Play.Start();
        Play.Level(1);
        // Touching the goal does not show the result at once: it is still hidden 0.4 s later and
        // shown by 1.9 s.
        Play.Do("touch Goal Unit", "wait 0.4");
        Assert.False(Play.Shown("resultText"));
        Play.Do("wait 1.5");
        Assert.Equal("success", Play.Text("resultText"));
        // A full-scale third star matches the three stars saved for level 1, and reaching the goal
        // raises the maximum level to 2.
        Assert.Equal(1f, game.resultPanel.starts[2].transform.localScale.x);
        Assert.Equal(3, game.GetLevelStar(1));
        Assert.Equal(2, game.CurMaxLevelId);
        Play.Do("click buttonNext");
        Assert.Equal("Level 2", Play.Text("levelText"));
        // Lose and Win are called directly on the level's EventResult; a restart after the loss
        // keeps level 2 in play.
        game.curGameLevel.GetComponent<EventResult>().Lose();
        Play.Do("wait 1", "click buttonRestart");
        Assert.Equal(EGameState.Game, game.gameState);
        Assert.Equal("Level 2", Play.Text("levelText"));
        game.curGameLevel.GetComponent<EventResult>().Win();
        Play.Do("wait 1", "click buttonMain");
        // Six is three stars each from levels 1 and 2.
        Assert.Equal("(6/90)", Play.Text("totalStarText"));
    }

    [Fact]
    public void StoryAfterTheLastLevelPagesThroughToRateAndHome()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("CurGameLevel", 30);
        Play.Start(true);
        // Level 30 is the last, so winning it offers the story instead of the next-level and menu
        // buttons.
        Play.Do("click button_start", "click button 30", "touch Goal Unit", "wait 1");
        Assert.False(Play.Shown("buttonNext") || Play.Shown("buttonMain"));
        Play.Do("click buttonStory");
        Assert.True(Play.Shown("page1") && Play.Shown("nextButton"));
        // Page turns go through a mask: 0.5 s in, page 1 is still shown under the mask, and by 1.1
        // s page 2 is up.
        Play.Do("click nextButton", "wait 0.5");
        Assert.True(Play.Shown("maskImage") && Play.Shown("page1"));
        Play.Do("wait 0.6");
        Assert.True(Play.Shown("page2"));
        // The last page replaces the next button with home and rate buttons, and its transition
        // has ended by 2.2 s.
        Play.Do("click nextButton", "wait 2.2");
        Assert.True(Play.Shown("page3") && Play.Shown("homeButton"));
        Assert.False(Play.Shown("maskImage") || Play.Shown("nextButton"));
        Assert.Contains(StorePage, Play.Do("click rateButton"));
        Play.Do("click homeButton");
        Assert.True(Play.Shown("button_start"));
    }

    [Fact]
    public void ProgressOutlivesARestartOfTheProgram()
    {
        string file = Path.GetTempFileName();
        // Setting FilePath reloads the stub's preferences from the file, and every SetInt from
        // then on rewrites it.
        PlayerPrefs.FilePath = file;
        try
        {
            Play.Start();
            Play.Level(1);
            Play.Do("touch Goal Unit", "wait 1");
            // Assigning the same path again discards the in-memory values and reads the file back,
            // which is how this test restarts the program.
            PlayerPrefs.FilePath = file;
            Play.Start(true);
            Play.Do("click button_start");
            Assert.False(Play.Item(2).lockObj.activeSelf);
            Assert.Equal("(3/90)", Play.Text("totalStarText"));
        }
        finally
        {
            // DeleteAll removes the temporary file, and a null path keeps preferences in memory
            // only for later tests.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.FilePath = null;
        }
    }

    [Fact]
    public void ShopListsItsDataAndBuyingAPricedItemAddsTipsThatReachThePlayScreen()
    {
        GameCtrl game = Play.Start();
        // A priced item is added after the shipped data; the first item comes from that data and
        // is bought with an ad, so its price shows as red text.
        ShopData priced = new ShopData();
        priced.price = 5;
        priced.count = 3;
        game.ShopDatas.Add(priced);
        ShopUI shop = Object.FindObjectOfType<ShopUI>();
        shop.Show();
        Assert.Equal("<color=#FF0000>Ads</color>", shop.gridTsf.GetChild(0).GetComponent<ShopUIItem>().priceText.text);
        Assert.Equal("5$", shop.gridTsf.GetChild(1).GetComponent<ShopUIItem>().priceText.text);
        Assert.Equal("x3", Play.Text("countText", 2));
        // The tip count text is overwritten first so the test can see that a purchase rewrites it.
        game.playPanel.tipCountText.text = "stale";
        // Buying the ad item fails with no ad ready, so the tip count stays 0; the priced item
        // then adds its 3 tips.
        Play.Do("click buyButton 1");
        Assert.Equal(0, game.TipCount);
        Play.Do("click buyButton 2");
        Assert.Equal(3, game.TipCount);
        Assert.Equal(string.Empty, game.playPanel.tipCountText.text);
    }

    [Fact]
    public void CoinsTipsFragmentsGiftsResetAndRewardVideo()
    {
        GameCtrl game = Play.Start();
        // Spending 5 leaves 15 coins, which are written to preferences at once.
        Assert.True(game.UseCoin(5));
        Assert.Equal(15, PlayerPrefs.GetInt("GAME_COIN_COUNT", 0));
        // A purchase larger than the balance fails, keeps the 15 coins and shows the not-enough
        // message.
        Assert.False(game.UseCoin(100));
        Assert.Equal(15, game.CoinCount);
        Assert.Equal("Not enough coins", Play.Text("messageTipText"));
        game.AddCoin(10);
        Assert.Equal(25, game.CoinCount);
        Assert.Equal("+10 coins", Play.Text("messageTipText"));
        game.AddTipCount(2);
        game.UseTip();
        Assert.Equal(1, PlayerPrefs.GetInt("GAME_TIP_COUNT", 0));
        // These values are read back after Start(true) below, so fragments and gifts must reach
        // preferences, not only memory.
        game.UpdateFramentCount(2);
        game.SetLevelGift(3, 1);
        game.SetMaxLevel(5, true);
        game.SetLevelStar(2, 3);
        game = Play.Start(true);
        Assert.Equal(2, game.curFragmentCount);
        Assert.Equal(1, game.GetLevelGift(3));
        new GameObject("gift").AddComponent<EventGetGift>().SetGetGift();
        Assert.True(game.GetGift);
        // ResetGame brings the maximum back to 1 and clears the stars.
        game.ResetGame();
        Assert.Equal(1, game.CurMaxLevelId);
        Assert.Equal(0, game.GetLevelStar(2));

        int rewards = 0;
        // Only two of the three calls give a reward; this first one comes before any ad service is
        // switched on.
        game.ShowRewardVideo(() => rewards++);
        Singleton<SDKManager>.Instance.UnityAds = true;
        Singleton<UnityAdsSDK>.Instance.ready = true;
        game.ShowRewardVideo(() => rewards++);
        Singleton<SDKManager>.Instance.Gad = true;
        Singleton<GadSDK>.Instance.videoState = EGadState.VideoReward;
        game.ShowRewardVideo(() => rewards++);
        Assert.Equal(2, rewards);
    }

    [Fact]
    public void StarsFollowTheThreeTimeBands()
    {
        GameCtrl game = Play.Start();
        Play.Level(1);
        // 23 gives three stars, 24 two and 42 one, so the bands change between those values.
        game.playPanel.CurTime = 23f;
        Assert.Equal(3, game.playPanel.GetStar());
        game.playPanel.CurTime = 24f;
        Assert.Equal(2, game.playPanel.GetStar());
        game.playPanel.CurTime = 42f;
        Assert.Equal(1, game.playPanel.GetStar());
    }

    [Fact]
    public void BestStarsAreKeptAndMaxLevelOnlyRisesUnlessForced()
    {
        GameCtrl game = Play.Start();
        game.SetLevelStar(1, 2);
        // A lower result does not replace the best stars.
        game.SetLevelStar(1, 1);
        Assert.Equal(2, game.GetLevelStar(1));
        Assert.True(game.SetMaxLevel(3));
        Assert.False(game.SetMaxLevel(2));
        Assert.Equal(3, game.CurMaxLevelId);
        // Forcing a lower maximum still returns false, yet it writes 2 to preferences.
        Assert.False(game.SetMaxLevel(2, true));
        Assert.Equal(2, PlayerPrefs.GetInt("CurGameLevel", 0));
    }

    [Fact]
    public void InterstitialIsShownOnceInFourResults()
    {
        GameCtrl game = Play.Start();
        Singleton<SDKManager>.Instance.Admob = true;
        Play.Level(1);
        // Five losses, each followed by a restart, make five results. Two interstitials among them
        // means both the first result and the fifth show one.
        for (int i = 0; i < 5; i++)
        {
            game.curGameLevel.GetComponent<EventResult>().Lose();
            Play.Do("wait 1", "click buttonRestart");
        }
        Assert.Equal(2, Singleton<AdmobSDK>.Instance.interstitialsShown);
    }
}
