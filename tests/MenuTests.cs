/*
 * Drives the MainMenu and Intro scenes through Play. OpenShop loads the menu, sets coins, presses
 * the continue button and runs a frame, so the character shop is showing. Tests then press buttons
 * by name through MainMenu.BtnClick or call the shop's handlers directly, and check panels, prefs,
 * coins, quality level and logged output. Play.Load resets the store answer, ad readiness and ad
 * result, so a test that needs other values sets them after loading. Tests that end by running two
 * seconds and finding Player show that GamePlay has loaded.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Set by OpenShop; shop is the menu's selection object.
    /// </summary>
    MainMenu menu;
    ObjectSelection shop;

    void OpenShop(int coins = 0)
    {
        Play.Load("MainMenu");
        Data.Instance.SetCoins(coins);
        menu = Play.Get<MainMenu>("MainMenu");
        shop = menu.selection;
        // PlayPrevious opens the shop and keeps saved data, unlike btnPlay, which asks before
        // wiping it.
        menu.BtnClick("PlayPrevious");
        Engine.Frame();
    }

    [Fact]
    public void MainMenuStartsMusicShowsMemoryKeepsScreenAwakeAndFollowsTheVolumeSlider()
    {
        // Set to 0 first, so the later check shows the menu itself sets -1, never sleep.
        Screen.sleepTimeout = 0;
        Play.Load("MainMenu");
        var sound = Play.Get<SoundManger>("SoundManger");
        Assert.True(sound.musicSource.isPlaying);
        Assert.Same(sound.mainMenuClip, sound.musicSource.clip);
        Assert.Equal(SystemInfo.systemMemorySize.ToString(), Play.Get<Text>("systemMemory").text);
        Assert.Equal(-1, Screen.sleepTimeout);
        Play.Get<Slider>("soundBar").value = 0.25f;
        // The volume follows the slider on the next frame.
        Engine.Frame();
        Assert.Equal(0.25f, AudioListener.volume);
    }

    [Fact]
    public void NewGameAsksFirstThenWipesSavedDataAndOpensTheShop()
    {
        Play.Load("MainMenu");
        Data.Instance.SetCoins(700);
        menu = Play.Get<MainMenu>("MainMenu");
        menu.BtnClick("btnPlay");
        Assert.True(Play.Active("lostDataPannel"));
        menu.BtnClick("btnNo");
        Assert.False(Play.Active("lostDataPannel"));
        Assert.Equal(700, Data.Instance.GetCoins());
        // After a second btnPlay, btnYes wipes the 700 coins and moves to the shop.
        menu.BtnClick("btnPlay");
        menu.BtnClick("btnYes");
        Assert.Equal(0, Data.Instance.GetCoins());
        Assert.True(Play.Active("selectionPannel"));
        Assert.False(Play.Active("mainMenu") || Play.Active("lostDataPannel"));
    }

    [Fact]
    public void ContinueOpensTheShopWithSavedDataKept()
    {
        OpenShop(700);
        Assert.False(Play.Active("mainMenu"));
        Assert.Equal("700", Play.Get<Text>("totalCoins").text);
    }

    [Fact]
    public void SettingsSetTheThreeQualityLevelsAndGoBack()
    {
        Play.Load("MainMenu");
        menu = Play.Get<MainMenu>("MainMenu");
        menu.BtnClick("btnSetting");
        Assert.True(Play.Active("settingPannel") && !Play.Active("mainMenu"));
        foreach (var (button, level) in new[] { ("LowQuality", 0), ("MidQuality", 1), ("HighQuality", 2) })
        {
            menu.BtnClick(button);
            Assert.Equal(level, QualitySettings.GetQualityLevel());
        }
        menu.BtnClick("btnBackSetting");
        Assert.True(Play.Active("mainMenu") && !Play.Active("settingPannel"));
    }

    [Fact]
    public void RateUsOpensTheStorePageOfTheApp()
    {
        Play.Load("MainMenu");
        // Captures the console because OpenURL here only logs the address.
        string output = Play.Output(() => Play.Get<MainMenu>("MainMenu").BtnClick("btnRateUs"));
        Assert.Contains("https://play.google.com/store/apps/details?id=" + Application.identifier, output);
    }

    [Fact]
    public void UnpaidPurchasesChangeNothing()
    {
        OpenShop();
        menu.BtnClick("RemoveAds");
        menu.BtnClick("BtnUnlockAll");
        shop.UnlockAll();
        // With the store answering unpaid, the three values sum to 0 only if none was recorded.
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds") + PlayerPrefs.GetInt("unlockall") + Data.Instance.GetPurchasedPlayer());
    }

    [Fact]
    public void PaidUnlockAllOwnsEveryCharacterAndHidesTheOffer()
    {
        OpenShop();
        Store.AnswerPaidForTests(true);
        shop.UnlockAll();
        Engine.Frame();
        Assert.False(Play.Active("UnloackAllbutton"));
        // Three steps reach the last character, which unlocking all makes owned.
        for (int i = 0; i < 3; i++) shop.nextButton();
        Assert.True(Play.Active("selectButton") && !Play.Active("buyButton"));
    }

    [Fact]
    public void ShopBrowsesEachCharacterAndHoldsAtBothEnds()
    {
        OpenShop();
        Assert.True(Play.Active("Character0") && Play.Active("selectButton"));
        // Four presses stop at the last character (index 3); after three seconds the camera has
        // moved to x = 15.
        for (int i = 0; i < 4; i++) shop.nextButton();
        Engine.Run(3);
        Assert.True(Play.Active("Character3") && !Play.Active("Character2") && !Play.Active("BtnNext"));
        Assert.True(Play.Active("buyButton") && !Play.Active("selectButton"));
        Assert.Equal("3000", Play.Get<Text>("priceText").text);
        Assert.Equal(15, Play.Get("MainCamera").transform.position.x, 1);
        // Four presses back return to character 0, the previous button hidden there.
        for (int i = 0; i < 4; i++) shop.PreviousButton();
        Engine.Frame();
        Assert.True(Play.Active("Character0") && Play.Active("selectButton") && !Play.Active("BtnPrevious"));
    }

    [Fact]
    public void UnlockAllOfferShowsOnTheFirstOpenThenEveryThirdAcrossLoadsUntilBought()
    {
        var shown = "";
        Play.Load("MainMenu");
        for (int open = 0; open < 7; open++)
        {
            // After the fifth open the purchase is made; the sixth would have shown the offer.
            PlayerPrefs.SetInt("unlockall", open < 5 ? 0 : 1);
            // Engine.Load keeps PlayerPrefs, so the open count carries across loads: the offer
            // shows on opens one and four.
            Engine.Load("MainMenu");
            Engine.Frame();
            Play.Get<MainMenu>("MainMenu").BtnClick("PlayPrevious");
            shown += Play.Active("AllCharacter") ? "1" : "0";
        }
        Assert.Equal("1001000", shown);
    }

    [Fact]
    public void BuyTakesThePriceWhenCoinsAreEnoughAndElseShowsTheError()
    {
        OpenShop(1000);
        // Character 1 costs exactly the 1000 coins held, leaving 0; the next one finds no coins
        // and shows the error panel.
        shop.nextButton();
        shop.Buy();
        Assert.Equal(0, Data.Instance.GetCoins());
        Assert.Equal(1, Data.Instance.GetPurchasedPlayer());
        Assert.True(Play.Active("selectButton") && !Play.Active("buyButton"));
        shop.nextButton();
        shop.Buy();
        Assert.True(Play.Active("errorPannel"));
        Assert.Equal(1, Data.Instance.GetPurchasedPlayer());
        shop.CancelBtn();
        Assert.False(Play.Active("errorPannel"));
    }

    [Fact]
    public void WatchedVideoGivesTheReward()
    {
        OpenShop();
        // Play.Load leaves the ad ready and finished, so the full reward is paid.
        shop.BtnWatchVideo();
        Assert.Equal(InAppsData.rewardedVideoCoins, Data.Instance.GetCoins());
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void AnAdNotWatchedToTheEndGivesNothing(ShowResult result)
    {
        OpenShop();
        Advertisement.result = result;
        shop.BtnWatchVideo();
        Assert.Equal(0, Data.Instance.GetCoins());
    }

    [Fact]
    public void RewardedVideoFallsBackToAppLovinThenVungle()
    {
        OpenShop();
        // With Unity Ads unready the video goes to AppLovin if ready, else Vungle; the log names
        // which one, and no coins come at once.
        Advertisement.ready = false;
        AppLovin.ready = true;
        Assert.Contains("AppLovin", Play.Output(shop.BtnWatchVideo));
        AppLovin.ready = false;
        Vungle.ready = true;
        Assert.Contains("Vungle", Play.Output(shop.BtnWatchVideo));
        Assert.True(VungleScript.rewardedAd && AppController.adShowing);
        Assert.Equal(0, Data.Instance.GetCoins());
    }

    [Fact]
    public void SelectFillsTheBarAndLoadsGamePlay()
    {
        OpenShop();
        // Select shows the loading panel; two seconds later GamePlay's Player exists.
        shop.SelectBtn();
        Assert.True(Play.Active("loadingPannel"));
        Engine.Run(2);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void IntroPausesTheTimelineAndSkipLoadsGamePlay()
    {
        Play.Load("Intro");
        // Intro starts with its timeline paused; LoadScene hides Skip and records FirstTimeRun as
        // 1.
        Assert.Equal(PlayState.Paused, Play.Get<PlayableDirector>("timeline").state);
        Play.Get<LevelLoader>("LevelLoader").LoadScene();
        Assert.False(Play.Active("SkipButton"));
        Engine.Run(2);
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTimeRun"));
    }
}
