/*
 * Tests drive the selection screen through taps on named handlers, simulated waits and Escape
 * presses. After each step they check panel visibility, the top text sprite, saved PlayerPrefs
 * values and the active scene. ToSelection, ToBirds and ToHoops chain the navigation from the main
 * menu to the modes, bird and hoop panels, so each one must run before the taps on the deeper
 * panel. The assertions show the top sprite index for each panel: 0 for modes, 1 for birds, 2 for
 * hoops, 3 for the coin panel and 4 for the sticks panel. The back-key depth in tempEscLevel is 1
 * on modes, 2 on birds, 3 on hoops and 4 on the level list.
 */
using StandIns;
using UnityEngine;
using Xunit;

public class SelectionTests : GameTest
{
    /// <summary>
    /// Not cached in a field: every access calls Find again.
    /// </summary>
    static SelectionScript Selection
    {
        get { return Find<SelectionScript>(); }
    }

    /// <summary>
    /// Reads the static instance on each access instead of holding a reference.
    /// </summary>
    static Levelselection Levels
    {
        get { return Levelselection.instance; }
    }

    /// <summary>The main menu's play button with that many coins saved: the modes panel of the selection screen.</summary>
    static void ToSelection(int coins)
    {
        // The balance is stored before play is tapped, so the screens reached afterwards start
        // from it. The three-second wait lets the scene switch finish before the scene name is
        // checked.
        PlayerPrefs.SetInt("Totalcoins", coins);
        Tap("MainMenuScript.play");
        Wait(3);
        Assert.Equal("Selection", Host.ActiveScene);
    }

    /// <summary>
    /// LEVELS puts the screen in story mode (mode true, isendless false), so every test that starts
    /// here runs in story mode.
    /// </summary>
    static void ToBirds(int coins)
    {
        ToSelection(coins);
        Tap("Levelselection.LEVELS");
    }

    /// <summary>
    /// After select the hoop panel is shown and the back-key depth is 3.
    /// </summary>
    static void ToHoops(int coins)
    {
        ToBirds(coins);
        Tap("SelectionScript.select");
    }

    /// <summary>
    /// Assert.Same compares sprite references, not just equal values.
    /// </summary>
    static void AssertTopImage(int index)
    {
        Assert.Same(Levels.TopTextSprite[index], Levels.topTextImage.sprite);
    }

    /// <summary>
    /// Exactly one of the four bird panels may be active, and birdIndex must match. For index 2,
    /// panels 0, 1 and 3 must be inactive.
    /// </summary>
    static void AssertBird(int index)
    {
        for (int i = 0; i < 4; i++)
            Assert.Equal(i == index, Selection.birdspanel[i].activeSelf);
        Assert.Equal(index, PlayerPrefs.GetInt("birdIndex"));
    }

    /// <summary>
    /// Same check over the seven hoop panels and ringIndex.
    /// </summary>
    static void AssertHoop(int index)
    {
        for (int i = 0; i < 7; i++)
            Assert.Equal(i == index, Selection.ringpanel[i].activeSelf);
        Assert.Equal(index, PlayerPrefs.GetInt("ringIndex"));
    }

    [Fact]
    public void ModesOpenStoryOrEndlessBirdChoiceAndTheCoinPanel()
    {
        ToSelection(400);
        Assert.True(Levels.MODESPANEL.activeSelf);
        AssertTopImage(0);

        // Closing the coin panel restores the image of the panel it was opened from, here 0.
        Tap("Levelselection.modescoin");
        Assert.True(Levels.coinpanel.activeSelf);
        AssertTopImage(3);
        Tap("Levelselection.backfromcoins");
        Assert.False(Levels.coinpanel.activeSelf);
        AssertTopImage(0);

        Tap("Levelselection.LEVELS");
        Assert.True(Levelselection.mode);
        Assert.False(GameManager.isendless);
        Assert.True(Levels.BirdSelPanel.activeSelf);
        Assert.False(Levels.MODESPANEL.activeSelf);
        AssertTopImage(1);

        Tap("Levelselection.backtoModes");
        Assert.True(Levels.MODESPANEL.activeSelf);
        // ENDLESS resets levelno to 0 and opens on bird 0. That bird shows the select button with
        // no buy image and plays the eagle sound.
        Tap("Levelselection.ENDLESS");
        Assert.True(GameManager.isendless);
        Assert.Equal(0, PlayerPrefs.GetInt("levelno"));
        AssertBird(0);
        Assert.True(Levels.selectbtn.activeSelf);
        Assert.False(Levels.buyImage.activeSelf);
        Assert.True(SoundMenager.Singlton.eagle.isPlaying);

        Tap("Levelselection.backtoModes");
        Tap("Levelselection.MODEBACK");
        Assert.Equal("MainMenu", Host.ActiveScene);
    }

    [Fact]
    public void BirdCarouselBuysTheBirdShownAndOpensTheCoinPanel()
    {
        ToBirds(1000);
        Tap("SelectionScript.NextStage");
        AssertBird(1);
        Assert.True(SoundMenager.Singlton.hummingbird.isPlaying);
        Assert.True(Selection.BuyBtn.activeSelf);
        Assert.False(Selection.ContinueBtn.activeSelf);
        Assert.Equal("300", Selection.locktext.text);

        Tap("SelectionScript.Buybirds");
        Assert.Equal(700, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("birds1"));
        Assert.True(Selection.ContinueBtn.activeSelf);
        Assert.False(Selection.BuyBtn.activeSelf);
        Assert.False(Selection.LockImg.activeSelf);
        Assert.Equal("700", Selection.cointext.text);
        // The purchase also reports an achievement with the value 100.
        Assert.True(Recorded("achievement: ACHIEVEMENT_ID_BIRD_2 100"));

        Tap("SelectionScript.NextStage");
        AssertBird(2);
        Assert.True(SoundMenager.Singlton.sparrow.isPlaying);
        Tap("SelectionScript.NextStage");
        AssertBird(3);
        Assert.True(SoundMenager.Singlton.parrot.isPlaying);
        Assert.Equal("1000", Selection.locktext.text);
        Tap("SelectionScript.PreviousStage");
        AssertBird(2);
        Assert.Equal("500", Selection.locktext.text);
        Assert.True(Selection.BuyBtn.activeSelf);
        Tap("SelectionScript.Buybirds");
        Assert.Equal(200, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("birds2"));
        Assert.True(Selection.ContinueBtn.activeSelf);

        // The coin panel opened from the birds returns to top image 1 when closed.
        Tap("SelectionScript.birdplus");
        Assert.True(Levels.coinpanel.activeSelf);
        AssertTopImage(3);
        Tap("Levelselection.backfromcoins");
        Assert.False(Levels.coinpanel.activeSelf);
        AssertTopImage(1);
    }

    [Fact]
    public void HoopCarouselBuysTheHoopShownAndGoesBackToTheBirds()
    {
        ToHoops(1000);
        Assert.True(Selection.ringselectionpanel.activeSelf);
        Assert.False(Selection.birdselectionpanel.activeSelf);
        AssertTopImage(2);
        AssertHoop(0);

        Tap("SelectionScript.NextStage1");
        AssertHoop(1);
        Assert.Equal("150", Selection.locktext1.text);
        Assert.True(Selection.BuyBtn1.activeSelf);
        Tap("SelectionScript.Buyrings");
        Assert.Equal(850, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("rings1"));
        Assert.True(Selection.ContinueBtn1.activeSelf);
        Assert.False(Selection.BuyBtn1.activeSelf);

        Tap("SelectionScript.PreviousStage1");
        Tap("SelectionScript.PreviousStage1");
        AssertHoop(6);
        Assert.Equal("1000", Selection.locktext1.text);
        Assert.True(Selection.LockImg1.activeSelf);

        Tap("SelectionScript.coinringplus");
        Assert.True(Levels.coinpanel.activeSelf);
        AssertTopImage(3);
        Tap("Levelselection.backfromcoins");
        AssertTopImage(2);

        // Leaving the hoops hides all seven hoop panels and lowers the depth to 2.
        Tap("SelectionScript.backtobirdspanel");
        Assert.False(Selection.ringselectionpanel.activeSelf);
        Assert.True(Selection.birdselectionpanel.activeSelf);
        AssertTopImage(1);
        for (int i = 0; i < 7; i++)
            Assert.False(Selection.ringpanel[i].activeSelf);
        Assert.Equal(2, Levels.tempEscLevel);

        // Reopening the hoops starts again on hoop 0, which needs no purchase.
        Tap("SelectionScript.select");
        AssertHoop(0);
        Assert.True(Selection.ContinueBtn1.activeSelf);
        Assert.False(Selection.BuyBtn1.activeSelf);
        // These two bird-carousel taps happen while the hoop panel is shown. They still leave bird
        // 0 selected once the birds panel is back.
        Tap("SelectionScript.NextStage");
        Tap("SelectionScript.NextStage");
        Tap("SelectionScript.backtobirdspanel");
        AssertBird(0);
        Assert.True(Selection.ContinueBtn.activeSelf);
        Assert.False(Selection.BuyBtn.activeSelf);
    }

    [Fact]
    public void StoryLevelListOpensUnlockedLevelsAndLoadsTheOneChosen()
    {
        // With Unlock at 3, level buttons 0 to 3 are open and 4 to 9 show locks, so a value n
        // opens n + 1 levels.
        PlayerPrefs.SetInt("Unlock", 3);
        ToHoops(100);
        Tap("SelectionScript.LoadGamePlay");
        Assert.True(Levels.levelselectionpanel.activeSelf);
        for (int i = 0; i < 10; i++)
        {
            Assert.Equal(i < 4, Levels.Levels[i].activeSelf);
            Assert.Equal(i >= 4, Levels.locks[i].activeSelf);
        }

        // Backing out of the level list goes straight to modes at depth 1 and skips the birds and
        // hoops.
        Tap("SelectionScript.backfromlevelselection");
        Assert.False(Levels.levelselectionpanel.activeSelf);
        Assert.True(Levels.MODESPANEL.activeSelf);
        Assert.False(Selection.ringselectionpanel.activeSelf);
        AssertTopImage(0);
        Assert.Equal(1, Levels.tempEscLevel);
        Tap("SelectionScript.CampaingNEW");
        Assert.True(Levels.levelselectionpanel.activeSelf);
        Assert.False(GameManager.isendless);

        // The handler argument is passed as text. Difficulty "2" sets difficultyLevel to 2, and
        // level "3" saves levelno 3.
        Tap("Levelselection.difficulties", "2");
        Assert.Equal(2, GameManager.difficultyLevel);
        Tap("Levelselection.levels", "3");
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
        Assert.True(Levels.loadingpanel.activeSelf);
        Assert.False(Levels.levelselectionpanel.activeSelf);
        // The scene is still Selection at 4.8 seconds and has become Level by 5.2 seconds, so the
        // switch happens in that window.
        Wait(4.8f);
        Assert.Equal("Selection", Host.ActiveScene);
        Wait(0.4f);
        Assert.Equal("Level", Host.ActiveScene);
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
    }

    [Fact]
    public void EndlessGoesFromTheHoopsThroughLoadingToTheLevel()
    {
        ToSelection(100);
        Tap("Levelselection.ENDLESS");
        Tap("SelectionScript.select");
        Tap("SelectionScript.LoadGamePlay");
        Assert.True(Levels.loadingpanel.activeSelf);
        Assert.True(Levels.isLoadingLevel);
        Assert.False(Levels.levelselectionpanel.activeSelf);
        Wait(5);
        Assert.Equal("Selection", Host.ActiveScene);
        Wait(0.5f);
        Assert.Equal("Level", Host.ActiveScene);
        Assert.Equal(0, PlayerPrefs.GetInt("levelno"));
    }

    [Fact]
    public void LevelOneLoadsOnlyAfterItsStoryIntro()
    {
        ToHoops(100);
        Tap("SelectionScript.LoadGamePlay");
        Assert.True(Levels.Levels[0].activeSelf);
        Assert.False(Levels.Levels[1].activeSelf);
        Tap("Levelselection.levels", "1");
        Assert.True(Levels.startinstorypanel.activeSelf);
        Assert.True(Levels.startstoryparticle.activeSelf);
        Assert.False(Levels.loadingpanel.activeSelf);
        // The intro is gone by 10 seconds and loading has begun. After that, the scene changes
        // within the same 4.8 to 5.3 second window as a direct load.
        Wait(10);
        Assert.False(Levels.startinstorypanel.activeSelf);
        Assert.True(Levels.loadingpanel.activeSelf);
        Wait(4.8f);
        Assert.Equal("Selection", Host.ActiveScene);
        Wait(0.5f);
        Assert.Equal("Level", Host.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
    }

    /// <summary>
    /// The key press is followed by one frame so the screen can react to it before the assertions
    /// run.
    /// </summary>
    static void Escape()
    {
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
    }

    [Fact]
    public void BackKeyStepsBackByScreenDepthAndClosesTheCoinPanel()
    {
        ToHoops(100);
        Assert.Equal(3, Levels.tempEscLevel);
        Escape();
        Assert.False(Selection.ringselectionpanel.activeSelf);
        Assert.True(Selection.birdselectionpanel.activeSelf);
        Assert.Equal(2, Levels.tempEscLevel);
        Escape();
        Assert.True(Levels.MODESPANEL.activeSelf);
        Assert.False(Levels.BirdSelPanel.activeSelf);
        Assert.Equal(1, Levels.tempEscLevel);

        Tap("Levelselection.modescoin");
        // With the coin panel open, Escape closes only that panel, clears iscoin and keeps the
        // screen. A further Escape at depth 1 leaves for MainMenu after one extra frame.
        Escape();
        Assert.False(Levels.coinpanel.activeSelf);
        Assert.False(Levels.iscoin);
        AssertTopImage(0);
        Assert.Equal("Selection", Host.ActiveScene);
        Escape();
        Host.Frame();
        Assert.Equal("MainMenu", Host.ActiveScene);

        ToHoops(100);
        // Closing the coin panel from the hoops with Escape keeps depth 3 and top image 2.
        Tap("SelectionScript.coinringplus");
        Escape();
        Assert.False(Levels.coinpanel.activeSelf);
        Assert.True(Selection.ringselectionpanel.activeSelf);
        AssertTopImage(2);
        Assert.Equal(3, Levels.tempEscLevel);

        // The level list is depth 4. Escape from it lands on modes, matching the back button.
        Tap("SelectionScript.LoadGamePlay");
        Assert.Equal(4, Levels.tempEscLevel);
        Escape();
        Assert.False(Levels.levelselectionpanel.activeSelf);
        Assert.True(Levels.MODESPANEL.activeSelf);
        Escape();
        Host.Frame();
        Assert.Equal("MainMenu", Host.ActiveScene);
    }

    [Fact]
    public void BackKeyDoesNothingWhileALevelLoads()
    {
        PlayerPrefs.SetInt("Unlock", 2);
        ToHoops(100);
        Tap("SelectionScript.LoadGamePlay");
        Tap("Levelselection.levels", "2");
        Escape();
        Assert.Equal(4, Levels.tempEscLevel);
        Assert.False(Levels.MODESPANEL.activeSelf);
        Assert.True(Levels.loadingpanel.activeSelf);
        Wait(6);
        Assert.Equal("Level", Host.ActiveScene);
    }

    [Fact]
    public void SticksShopTradesCoinsForSticksFromTheSeededStock()
    {
        Assert.Equal(200, PlayerPrefs.GetInt("Remainningstikes"));
        ToSelection(6600);
        stikesscript shop = Find<stikesscript>();
        Assert.Equal("0", shop.stikestext.text);
        Tap("Levelselection.levelsstikes");
        Assert.True(Levels.stickspanel.activeSelf);
        AssertTopImage(4);

        // Costs follow from the coin column: 5 sticks for 500, 10 for 1000, 20 for 2000 and 30 for
        // 3000. That takes 6600 through 6100, 5100 and 3100 down to 100. Totals add up to 5, 15,
        // 35 and 65, and the stock falls to 200 minus the total.
        string[] handlers = { "get5stickes", "get10stickes", "get20stickes", "get30stickes" };
        int[] sticks = { 5, 15, 35, 65 };
        int[] coins = { 6100, 5100, 3100, 100 };
        for (int i = 0; i < handlers.Length; i++)
        {
            Tap("stikesscript." + handlers[i]);
            Assert.Equal(coins[i], Coins);
            Assert.Equal(sticks[i], PlayerPrefs.GetInt("TotalSticks"));
            Assert.Equal(200 - sticks[i], PlayerPrefs.GetInt("Remainningstikes"));
            Assert.Equal(sticks[i].ToString(), shop.stikestext.text);
        }

        // The sticks bought persist into MainMenu, where stock reads 135 (200 − 65) and the shop
        // text reads "65".
        Tap("Levelselection.MODEBACK");
        Assert.Equal("MainMenu", Host.ActiveScene);
        Assert.Equal(135, PlayerPrefs.GetInt("Remainningstikes"));
        Assert.Equal("65", Find<stikesscript>().stikestext.text);
    }

    [Fact]
    public void AdOnTheCoinPanelCountsUpAndSavesOneHundredCoinsOnce()
    {
        ToSelection(400);
        Tap("Levelselection.modescoin");
        Tap("Levelselection.get100coins");
        Assert.True(Recorded("ad: unity video Finished"));
        Wait(1.2f);
        Assert.Equal(400, Coins);
        Assert.NotEqual("400", Levels.cointext.text);
        Wait(1.5f);
        Assert.Equal("500", Levels.cointext.text);
        Assert.Equal(500, Coins);
        Tap("Levelselection.backfromcoins");
        Assert.Equal(500, Coins);

        // Closing the panel 0.5 seconds into the count-up saves the 100 at once (600). Waiting
        // longer then adds nothing, so the reward lands only once.
        Tap("Levelselection.modescoin");
        Tap("Levelselection.get100coins");
        Wait(0.5f);
        Tap("Levelselection.backfromcoins");
        Assert.Equal(600, Coins);
        Wait(3);
        Assert.Equal(600, Coins);
    }

    [Fact]
    public void AdButtonFallsBackToAdmobAndShowsTheOfflineAndBusyNotices()
    {
        ToSelection(400);
        Tap("Levelselection.modescoin");
        // With Unity Ads not ready, the tap falls back to an AdMob interstitial. A second tap
        // shows the busy notice instead of a network notice. After 3 seconds the balance is 500
        // and the notice is hidden.
        Host.UnityAdsReady = false;
        Tap("Levelselection.get100coins");
        Assert.True(Recorded("ad: admob interstitial"));
        Tap("Levelselection.get100coins");
        Assert.True(Levels.dummyimage.activeSelf);
        Assert.True(Levels.Adtext.activeSelf);
        Assert.False(Levels.NetText.activeSelf);
        Wait(3);
        Assert.Equal(500, Coins);
        Assert.False(Levels.dummyimage.activeSelf);

        // When the network is unreachable, the offline notice clears within 2.1 seconds and no
        // coins are added.
        Host.Reachable = false;
        Tap("Levelselection.get100coins");
        Assert.True(Levels.dummyimage.activeSelf);
        Assert.True(Levels.NetText.activeSelf);
        Assert.False(Levels.Adtext.activeSelf);
        Wait(2.1f);
        Assert.False(Levels.dummyimage.activeSelf);
        Assert.Equal(500, Coins);
    }

    [Fact]
    public void EachShopRefusesWhenCoinsAreTooFew()
    {
        ToBirds(299);
        Tap("SelectionScript.NextStage");
        Tap("SelectionScript.Buybirds");
        Assert.Equal("Not Enough Coins!", Selection.notEnoughCoinsTxt.text);
        Assert.Equal(0, PlayerPrefs.GetInt("birds1"));
        Assert.True(Selection.BuyBtn.activeSelf);
        Wait(1.7f);
        Assert.Equal("Not Enough Coins!", Selection.notEnoughCoinsTxt.text);
        Wait(0.2f);
        Assert.Equal(string.Empty, Selection.notEnoughCoinsTxt.text);

        // Hoop 6, reached by wrapping back from 0, costs 1000, so it is refused too.
        Tap("SelectionScript.select");
        Tap("SelectionScript.PreviousStage1");
        Tap("SelectionScript.Buyrings");
        Assert.Equal("Not Enough Coins!", Selection.notEnoughCoinsTxt1.text);
        Assert.Equal(0, PlayerPrefs.GetInt("rings6"));
        Wait(1.9f);
        Assert.Equal(string.Empty, Selection.notEnoughCoinsTxt1.text);

        // The sticks shop uses its own notice text, which clears within 1 second. None of the
        // three refusals changes the 299 coins.
        stikesscript shop = Find<stikesscript>();
        Tap("stikesscript.get5stickes");
        Assert.Equal("NOT ENOUGH COINS!!!", shop.remtext.text);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalSticks"));
        Assert.Equal(200, PlayerPrefs.GetInt("Remainningstikes"));
        Wait(1);
        Assert.Equal(string.Empty, shop.remtext.text);
        Assert.Equal(299, Coins);
    }

    [Fact]
    public void CarouselsWrapAroundBothWays()
    {
        ToBirds(100);
        Tap("SelectionScript.PreviousStage");
        AssertBird(3);
        Assert.True(SoundMenager.Singlton.parrot.isPlaying);
        Tap("SelectionScript.NextStage");
        AssertBird(0);
        Assert.True(Selection.birdfeather.activeSelf);
        Assert.True(SoundMenager.Singlton.eagle.isPlaying);

        Tap("SelectionScript.select");
        Tap("SelectionScript.PreviousStage1");
        AssertHoop(6);
        Tap("SelectionScript.NextStage1");
        AssertHoop(0);
    }

    [Fact]
    public void OwnedBirdShowsContinueAndLockedBirdShowsBuy()
    {
        // Ownership is read from birdsN prefs, so setting birds3 marks bird 3 as owned. Bird 1
        // shows buy and lock, while birds 0 and 3 show continue.
        PlayerPrefs.SetInt("birds3", 1);
        ToBirds(100);
        Tap("SelectionScript.NextStage");
        Assert.True(Selection.BuyBtn.activeSelf);
        Assert.True(Selection.LockImg.activeSelf);
        Assert.False(Selection.ContinueBtn.activeSelf);
        Tap("SelectionScript.PreviousStage");
        AssertBird(0);
        Assert.True(Selection.ContinueBtn.activeSelf);
        Assert.False(Selection.BuyBtn.activeSelf);
        Assert.False(Selection.LockImg.activeSelf);
        Tap("SelectionScript.PreviousStage");
        AssertBird(3);
        Assert.True(Selection.ContinueBtn.activeSelf);
        Assert.False(Selection.BuyBtn.activeSelf);

        Tap("SelectionScript.Back");
        // The main menu's buybirdcoinp button opens the bird panel directly, skipping modes. After
        // a PreviousStage tap there, none of the buy, lock or continue controls is shown.
        Tap("MainMenuScript.buybirdcoinp");
        Wait(1);
        Assert.True(Selection.BirdSelPanel.activeSelf);
        Assert.False(Selection.MODESPANEL.activeSelf);
        Tap("SelectionScript.PreviousStage");
        Assert.False(Selection.BuyBtn.activeSelf);
        Assert.False(Selection.LockImg.activeSelf);
        Assert.False(Selection.ContinueBtn.activeSelf);
    }

    [Fact]
    public void BirdBoughtAfterAnAdOnItsCoinPanelSpendsTheSavedCoins()
    {
        // 250 coins plus the ad's 100 makes 350, just enough for bird 1's 300, leaving 50.
        ToBirds(250);
        Tap("SelectionScript.NextStage");
        Tap("SelectionScript.birdplus");
        Tap("Levelselection.get100coins");
        Wait(3);
        Tap("Levelselection.backfromcoins");
        Assert.Equal(350, Coins);
        Tap("SelectionScript.Buybirds");
        Assert.Equal(1, PlayerPrefs.GetInt("birds1"));
        Assert.Equal(50, Coins);
    }
}
