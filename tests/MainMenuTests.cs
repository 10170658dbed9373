/*
 * Exercises the main menu scene through a simulated host: each test taps handlers by name,
 * advances frames or game time, and then checks UI objects, PlayerPrefs values, the Coins total
 * and the lines collected in Record.Lines. The helpers wrap shared steps. Menu fetches the live
 * menu script, Visit rewrites the saved last visit and streak and reloads, Back sends Escape for
 * one frame, and SpinUntilStopped drives the wheel to rest. Expected numbers start from the state
 * the first test pins down: the main menu already loaded, GameJoin unset, and 50 coins shown.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Record = StandIns.Record;

public class MainMenuTests : GameTest
{
    /// <summary>
    /// Looked up again on every access, so after a Load it returns the new scene's instance rather
    /// than a destroyed one.
    /// </summary>
    static MainMenuScript Menu
    {
        get { return Find<MainMenuScript>(); }
    }

    /// <summary>
    /// Assert.Same demands the very Sprite object at that index in TopTextSprite, not merely an
    /// equal one, so index 0 is the main header, 1 settings, 2 volume and so on.
    /// </summary>
    static void AssertTop(int index)
    {
        Assert.Same(Menu.TopTextSprite[index], Menu.topTextImage.sprite);
    }

    static void Back()
    {
        // One frame is stepped so the key is handled before the caller's next assertion runs.
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
    }

    static int Count(string prefix)
    {
        // Matches by prefix only; "ad: " counts every ad line, of any network or stage.
        return Record.Lines.Count(line => line.StartsWith(prefix));
    }

    /// <summary>The next menu start finds the last visit that many days back.</summary>
    static void Visit(int daysAgo, int day)
    {
        // The date is written with Convert.ToString in the current culture's format. The 0.2
        // second wait gives the start-up reward logic time to run, since the first test shows
        // GameJoin changing only after such a wait. Visit(1, 3) later yields Day 4.
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddDays(-daysAgo)));
        PlayerPrefs.SetInt("Day", day);
        Load("MainMenu");
        Wait(0.2f);
    }

    static wheel SpinUntilStopped(params string[] segments)
    {
        wheel spin = Find<wheel>();
        Tap("wheel.startMove", "wheelmodel");
        foreach (string tag in segments)
            Program.Hit("wheel", tag);
        // Capped at 3000 frames so a wheel that never comes to rest fails the assertion below
        // instead of hanging the run.
        for (int i = 0; i < 3000 && !spin.isStopped; i++)
            Host.Frame();
        Assert.True(spin.isStopped);
        return spin;
    }

    [Fact]
    public void StartAddsJoiningCoinsOnceAndRunsTheJoiningRewardOnce()
    {
        // The joining coins are already on the label at the first frame, before the joining
        // reward's flag is written.
        Assert.Equal("50", Menu.diamondTxt.text);
        Assert.Equal(1, Count("onesignal: started"));
        Assert.True(Recorded("banner: MP shown"));
        // GameJoin flips from 0 to 1 only across the short wait, which shows the joining reward
        // runs after a delay and opens the day 1 reward panel.
        Assert.Equal(0, PlayerPrefs.GetInt("GameJoin"));
        Wait(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("GameJoin"));
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));
        Assert.True(Find<Rewards>().dailyRewardPanel.activeSelf);

        // A reload must neither add the joining coins again nor reopen the reward panel, and the
        // streak stays at 1.
        Load("MainMenu");
        Assert.Equal(50, Coins);
        Assert.Equal("50", Menu.diamondTxt.text);
        Wait(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));
        Assert.False(Find<Rewards>().dailyRewardPanel.activeSelf);
    }

    [Fact]
    public void DailyRewardMovesTheStreakOnAndCreditsTheClaim()
    {
        // Presetting GameJoin skips the joining reward. A last visit yesterday with Day 2 moves
        // the streak to 3, which the panel marks at zero-based index 2.
        PlayerPrefs.SetInt("GameJoin", 1);
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddDays(-1)));
        PlayerPrefs.SetInt("Day", 2);
        Wait(0.2f);
        Rewards rewards = Find<Rewards>();
        Assert.Equal(3, PlayerPrefs.GetInt("Day"));
        Assert.True(rewards.dailyRewardPanel.activeSelf);
        Assert.True(rewards.dailyrewardimg[2].activeSelf);
        Assert.False(rewards.dailyrewardnotimg[2].activeSelf);
        Assert.Equal("50", rewards.dailyRewardCurrentDiamond.text);

        // Claiming "100" on top of 50 gives 150. The button is disabled so a second tap cannot
        // claim again, and the panel closes within 0.3 seconds.
        Tap("Rewards.getDailyReward", "100");
        Assert.Equal(150, Coins);
        Assert.Equal("150", rewards.dailyRewardCurrentDiamond.text);
        Assert.False(rewards.dailyrewardbtn.GetComponent<Button>().interactable);
        Wait(0.3f);
        Assert.False(rewards.dailyRewardPanel.activeSelf);

        // Visit(1, 3) moves the streak to 4 even though Back closes the panel without a claim.
        Visit(1, 3);
        Assert.True(Find<Rewards>().dailyRewardPanel.activeSelf);
        Back();
        Assert.False(Find<Rewards>().dailyRewardPanel.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("Day"));
    }

    [Fact]
    public void VolumeSlidersSaveAndRestoreAndDriveTheMusic()
    {
        AudioSource music = SoundMenager.Singlton.main1;
        // After one frame the music slider drives the music volume and saves "check" with the flag
        // "once". The effects slider drives the static slidval, its own AudioSource, and "sound"
        // with "onces".
        Find<VolumeValueChange>().slide.value = 0.4f;
        othersound effects = Find<othersound>();
        effects.slide1.value = 0.3f;
        Host.Frame();
        Assert.Equal(0.4f, music.volume);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("check"));
        Assert.Equal(1, PlayerPrefs.GetInt("once"));
        Assert.Equal(0.3f, othersound.slidval);
        Assert.Equal(0.3f, effects.GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("onces"));

        // Muting and resetting the static slidval to 1 mimics a new launch. The reload must unmute
        // the music and restore both sliders from the saved 0.4 and 0.3.
        music.mute = true;
        VolumeValueChange.slidval = 1f; // as on a new launch
        Load("MainMenu");
        Assert.False(music.mute);
        Assert.Equal(0.4f, Find<VolumeValueChange>().slide.value);
        Assert.Equal(0.3f, Find<othersound>().slide1.value);
        music.mute = true;
        Tap("BGMusicScript.playhome");
        Assert.False(music.mute);

        // With the music stopped, passing through settings and volume and then backing out must
        // restart both the main music and the parrot source.
        music.Stop();
        Tap("MainMenuScript.settings");
        Tap("MainMenuScript.VOLUME");
        Tap("MainMenuScript.volumeback");
        Assert.True(music.isPlaying);
        Assert.True(SoundMenager.Singlton.parrot.isPlaying);
    }

    [Fact]
    public void PanelsOpenAndTheBackKeyClosesThemInOrder()
    {
        MainMenuScript menu = Menu;
        // After the wait the daily reward panel is up, so the first Back only closes it.
        Wait(0.2f);
        Back();
        Assert.False(menu.dailyRewardP.activeSelf);

        // Back climbs one level at a time, from volume (2) to settings (1) to main (0), and the
        // header sprite follows each step.
        Tap("MainMenuScript.settings");
        Assert.True(menu.settingpanel.activeSelf);
        AssertTop(1);
        Tap("MainMenuScript.VOLUME");
        Assert.True(menu.volumepanel.activeSelf);
        Assert.False(menu.settingpanel.activeSelf);
        AssertTop(2);
        Back();
        Assert.False(menu.volumepanel.activeSelf);
        Assert.True(menu.settingpanel.activeSelf);
        AssertTop(1);
        Back();
        Assert.False(menu.settingpanel.activeSelf);
        AssertTop(0);

        Tap("MainMenuScript.SHOP");
        Assert.True(menu.SHOPPANEL.activeSelf);
        Assert.False(menu.mainpanel.activeSelf);
        AssertTop(6);
        Tap("MainMenuScript.SHOWSTIKEP");
        Assert.True(menu.STIKEPANEL.activeSelf);
        AssertTop(9);
        Back();
        Assert.False(menu.STIKEPANEL.activeSelf);
        AssertTop(6);
        // The coin panel opened from the shop returns to the shop (6) on Back, while the same
        // panel opened from the main panel returns to main (0).
        Tap("MainMenuScript.shopSHOWCOINP");
        Assert.True(menu.COINPANEL.activeSelf);
        AssertTop(8);
        Back();
        Assert.False(menu.COINPANEL.activeSelf);
        Assert.True(menu.SHOPPANEL.activeSelf);
        AssertTop(6);
        Back();
        Assert.False(menu.SHOPPANEL.activeSelf);
        Assert.True(menu.mainpanel.activeSelf);
        AssertTop(0);

        Tap("MainMenuScript.SHOWCOINP");
        Assert.True(menu.COINPANEL.activeSelf);
        AssertTop(8);
        Back();
        Assert.False(menu.COINPANEL.activeSelf);
        AssertTop(0);

        Tap("MainMenuScript.moregamesP");
        Assert.True(menu.MOREGAMESPANEL.activeSelf);
        Assert.False(menu.mainpanel.activeSelf);
        AssertTop(5);
        Back();
        Assert.False(menu.MOREGAMESPANEL.activeSelf);
        Assert.True(menu.mainpanel.activeSelf);
        AssertTop(0);

        // Back on the bare main panel opens the quit panel and a second Back closes it. The third
        // Back reopens it so that quityes can be tapped.
        Back();
        Assert.True(menu.quitpanel.activeSelf);
        AssertTop(10);
        Back();
        Assert.False(menu.quitpanel.activeSelf);
        AssertTop(0);
        Back();
        Tap("MainMenuScript.quityes");
        Assert.True(Host.QuitRequested);
        Assert.True(Recorded("app: quit"));
    }

    [Fact]
    public void WatchingAnAdCountsUpAndSavesAHundredCoins()
    {
        MainMenuScript menu = Menu;
        Wait(0.2f);
        Tap("MainMenuScript.SHOWCOINP");
        // The coin label counts up while Coins stays 50: 60 right after the tap, 70 after 0.25
        // seconds, and 150 once the count-up ends, when the total is saved. BACKCOIN afterwards
        // must not add again.
        Tap("MainMenuScript.get100coins");
        Assert.True(Recorded("ad: unity video Finished"));
        Assert.Equal("60", menu.cointext.text);
        Wait(0.25f);
        Assert.Equal("70", menu.cointext.text);
        Assert.Equal(50, Coins);
        Wait(2.5f);
        Assert.Equal("150", menu.cointext.text);
        Assert.Equal(150, Coins);
        Tap("MainMenuScript.BACKCOIN");
        Assert.Equal(150, Coins);
        Assert.Equal("150", menu.diamondTxt.text);
    }

    [Fact]
    public void AdButtonShowsTheOfflineAndBusyNotices()
    {
        MainMenuScript menu = Menu;
        Wait(0.2f);
        // Offline, the tap shows the network notice under dummyimage, records no ad at all, and
        // the notice hides again within 3.1 seconds.
        Host.Reachable = false;
        Tap("MainMenuScript.get100coins");
        Assert.True(menu.dummyimage.activeSelf);
        Assert.True(menu.NetText.activeSelf);
        Assert.False(menu.Adtext.activeSelf);
        Assert.Equal(0, Count("ad: "));
        Wait(3.1f);
        Assert.False(menu.dummyimage.activeSelf);

        Host.Reachable = true;
        // Two taps in a row online show the busy notice on the second, record a single ad line and
        // pay once, 50 to 150.
        Tap("MainMenuScript.get100coins");
        Tap("MainMenuScript.get100coins");
        Assert.True(menu.dummyimage.activeSelf);
        Assert.True(menu.Adtext.activeSelf);
        Assert.False(menu.NetText.activeSelf);
        Assert.Equal(1, Count("ad: "));
        Wait(3.1f);
        Assert.False(menu.dummyimage.activeSelf);
        Assert.Equal(150, Coins);
    }

    [Fact]
    public void AdRewardIsSavedOnceWhicheverComesFirst()
    {
        Wait(0.2f);
        // Three orders are checked. The count-up finishes before BACKSHOP, giving 150. Back comes
        // first from the shop, giving 250 at once with nothing more after the wait. Back comes
        // first from the coin panel, giving 350.
        Tap("MainMenuScript.SHOP");
        Tap("MainMenuScript.get100coins");
        Wait(3f);
        Assert.Equal(150, Coins);
        Tap("MainMenuScript.BACKSHOP");
        Assert.Equal(150, Coins);

        Tap("MainMenuScript.SHOP");
        Tap("MainMenuScript.get100coins");
        Tap("MainMenuScript.BACKSHOP");
        Assert.Equal(250, Coins);
        Wait(3f);
        Assert.Equal(250, Coins);

        Tap("MainMenuScript.SHOWCOINP");
        Tap("MainMenuScript.get100coins");
        Tap("MainMenuScript.BACKCOIN");
        Assert.Equal(350, Coins);
        Wait(3f);
        Assert.Equal(350, Coins);
    }

    [Fact]
    public void AdMobInterstitialStandsInWhenUnityAdsIsNotReady()
    {
        Wait(0.2f);
        // When Unity Ads reports not ready, each tap falls to the AdMob interstitial and still
        // pays 100: 50, then 150, then 250, with no Unity line recorded.
        Host.UnityAdsReady = false;
        Tap("MainMenuScript.get100coins");
        Wait(3f);
        Assert.Equal(150, Coins);
        Tap("MainMenuScript.get100coins");
        Wait(3f);
        Assert.Equal(250, Coins);
        Assert.Equal(2, Count("ad: admob interstitial"));
        Assert.Equal(0, Count("ad: unity"));
    }

    [Fact]
    public void WheelSpendsFiftyCoinsSpinsAndPaysTheLastSegment()
    {
        Wait(0.2f);
        wheel spin = Find<wheel>();
        // Starting a spin costs 50 at once, 50 to 0, and the spin button stays disabled until the
        // prize has been saved.
        Tap("wheel.startMove", "wheelmodel");
        Assert.Equal(0, Coins);
        Assert.Equal("0", spin.coinstxt.text);
        Assert.False(spin.spinin50.GetComponent<Button>().interactable);
        Program.Hit("wheel", "25COINS");
        Program.Hit("wheel", "50COINS");
        // Tracks the largest multiplier over all frames. The spin must reach at least 30, end at
        // or below 0, and leave the wheel turned.
        float fastest = 0;
        for (int i = 0; i < 3000 && !spin.isStopped; i++)
        {
            Host.Frame();
            fastest = Math.Max(fastest, spin.multiplier);
        }
        Assert.True(spin.isStopped);
        Assert.True(fastest >= 30f);
        Assert.True(spin.multiplier <= 0f);
        Assert.NotEqual(0f, Host.Find("wheelmodel").transform.eulerAngles.z);

        // The prize counts up on the wheel's label, showing "5" after 0.15 seconds while Coins is
        // still 0. After 3 seconds it shows "50" and is saved, 0 + 50.
        Wait(0.15f);
        Assert.Equal("5", spin.coinstxt.text);
        Assert.Equal(0, Coins);
        Wait(3f);
        Assert.Equal("50", spin.coinstxt.text);
        Assert.Equal(50, Coins);
        Assert.True(spin.spinin50.GetComponent<Button>().interactable);
    }

    [Fact]
    public void FreeSpinPrizeIsCreditedOnceWhenTheWheelIsLeftDuringTheCountUp()
    {
        // A saved FREESPIN of 1 shows the free spin marker and the congratulation guide text on
        // the next start.
        PlayerPrefs.SetInt("FREESPIN", 1);
        Load("MainMenu");
        Wait(0.2f);
        MainMenuScript menu = Menu;
        Assert.True(menu.freespin.activeSelf);
        Assert.Equal("Congratulation!! You Got A Free Spin.", Find<wheel>().guidetext.text);
        menu.SPINPANEL.SetActive(true);
        Tap("MainMenuScript.assigningOrder", "3", "0");

        // The free spin costs nothing, so Coins stays 50, and FREESPIN is cleared to 0.
        SpinUntilStopped("100COINS");
        Assert.Equal(0, PlayerPrefs.GetInt("FREESPIN"));
        Assert.Equal(50, Coins);
        Wait(0.5f);
        // Leaving during the count-up credits the whole 100 at once, 50 to 150, and the later wait
        // shows it is never paid a second time.
        Back();
        Assert.Equal(150, Coins);
        Assert.Equal("150", menu.diamondTxt.text);
        Assert.False(menu.SPINPANEL.activeSelf);
        Assert.False(menu.freespin.activeSelf);
        Wait(5f);
        Assert.Equal(150, Coins);
    }

    [Fact]
    public void WheelPaysNothingOnDangerAndRefusesTooFewCoins()
    {
        Wait(0.2f);
        // DANGER pays nothing, and the panel text reads "No Coins!!!".
        wheel spin = SpinUntilStopped("DANGER");
        Assert.Equal("No Coins!!!", spin.NOTENOUGHCOINSPANEL.text);
        Assert.Equal(0, Coins);
        Wait(5f);

        // With 0 coins a new tap shows the not-enough notice and leaves the multiplier unchanged,
        // so the wheel never starts and nothing is charged.
        float speed = spin.multiplier;
        Tap("wheel.startMove", "wheelmodel");
        Assert.Equal("NOT ENOUGH COINS!!!", spin.NOTENOUGHCOINSPANEL.text);
        Assert.Equal(speed, spin.multiplier);
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void SpecialOfferCountsDownAndHidesItsButtonAtZero()
    {
        MainMenuScript menu = Menu;
        // After 200 seconds fewer than two minutes remain. By 310 seconds the countdown has ended,
        // the button is hidden and its tween is stopped.
        Wait(200f);
        Assert.True(menu.specialofferbtn.activeSelf);
        Assert.Matches(@"^[0-4]:[0-5]\d$", menu.timertxt.text);
        Assert.True(specialofferTimerText.Instance.minutes < 2);
        Wait(110f);
        Assert.False(menu.specialofferbtn.activeSelf);
        Assert.False(menu.specialofferbtn.GetComponent<DG.Tweening.DOTweenAnimation>().isPlaying);

        Find<Rewards>().specialofferpanel.SetActive(true);
        // Closing the offer panel also resets the header to the main sprite.
        Tap("Rewards.SPECIALOFFERBACK");
        Assert.False(Find<Rewards>().specialofferpanel.activeSelf);
        AssertTop(0);
    }

    [Fact]
    public void ShareWritesAScreenshotAndHandsItToTheShareIntent()
    {
        Tap("MainMenuScript.shareScreenshot");
        string[] files = Directory.GetFiles(Application.persistentDataPath, "*.png");
        Assert.Single(files);
        byte[] png = File.ReadAllBytes(files[0]);
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, png.Take(4).ToArray());
        Assert.Equal(Screen.width, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
        Assert.Equal(Screen.height, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        Assert.True(Recorded("java: android.content.Intent.setAction(ACTION_SEND)"));
        Assert.Contains(Record.Lines, line => line.StartsWith("java: ") && line.Contains("file://" + files[0]));
        Assert.Contains(Record.Lines, line => line.StartsWith("java: ") && line.Contains("startActivity"));

        // With the data folder gone the save fails, and a warning shows and hides within 1.6
        // seconds.
        Directory.Delete(Application.persistentDataPath, true);
        MainMenuScript menu = Menu;
        Tap("MainMenuScript.shareScreenshot");
        Assert.True(menu.warningTxt.gameObject.activeSelf);
        Assert.Equal("Your device does not support this feature", menu.warningTxt.text);
        Wait(1.6f);
        Assert.False(menu.warningTxt.gameObject.activeSelf);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        foreach (string handler in new[] { "Facebook", "YouTube", "Twitter", "Rateus", "moregamesYES", "privacypolicy" })
            Tap("MainMenuScript." + handler);
        // Only three of the six handlers open their link at once. The rest follow within 0.6
        // seconds, and all six https addresses must differ.
        Assert.Equal(3, Count("url: "));
        Wait(0.6f);
        string[] urls = Record.Lines.Where(line => line.StartsWith("url: https://")).ToArray();
        Assert.Equal(6, urls.Distinct().Count());
        Assert.Contains(urls, url => url.Contains("details?id="));
        Assert.Contains(urls, url => url.Contains("dev?id="));
    }

    [Fact]
    public void PlayAndTheShopButtonsOpenTheSelectionScreen()
    {
        // Play shows the loading panel first and reaches the selection scene within 3 seconds,
        // with the modes panel and header index 0.
        Tap("MainMenuScript.play");
        Assert.True(Menu.loadingpanel.activeSelf);
        Wait(3f);
        Assert.Equal("Selection", Host.ActiveScene);
        Assert.True(Find<SelectionScript>().MODESPANEL.activeSelf);
        Levelselection levels = Find<Levelselection>();
        Assert.Same(levels.TopTextSprite[0], levels.topTextImage.sprite);

        Load("MainMenu");
        // The shop shortcuts open the selection scene straight on their own panel, with the modes
        // panel closed.
        Tap("MainMenuScript.buybirdcoinp");
        Assert.True(Menu.extrapanel.activeSelf);
        Wait(1f);
        Assert.Equal("Selection", Host.ActiveScene);
        Assert.True(Find<SelectionScript>().BirdSelPanel.activeSelf);
        Assert.False(Find<SelectionScript>().MODESPANEL.activeSelf);

        Load("MainMenu");
        Tap("MainMenuScript.buyringcoinp");
        Wait(1f);
        Assert.True(Find<SelectionScript>().ringselectionpanel.activeSelf);
        Assert.False(Find<SelectionScript>().MODESPANEL.activeSelf);

        Load("MainMenu");
        Tap("MainMenuScript.levelselection");
        Wait(1f);
        Assert.Equal("Selection", Host.ActiveScene);
    }

    [Fact]
    public void DayStreakFollowsTheGapSinceTheLastVisit()
    {
        Wait(0.2f);
        // A visit yesterday with Day 1 gives Day 2. Reloading on the same day keeps it and shows
        // no panel.
        Visit(1, 1);
        Assert.Equal(2, PlayerPrefs.GetInt("Day"));
        Assert.True(Find<Rewards>().dailyrewardimg[1].activeSelf);

        Load("MainMenu");
        Wait(0.2f);
        Assert.Equal(2, PlayerPrefs.GetInt("Day"));
        Assert.False(Find<Rewards>().dailyRewardPanel.activeSelf);

        // One minute before today's midnight is yesterday by the calendar, so the streak advances
        // to 3. The gap is counted in calendar days, not in 24-hour spans.
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Today.AddMinutes(-1)));
        Load("MainMenu");
        Wait(0.2f);
        Assert.Equal(3, PlayerPrefs.GetInt("Day"));

        // A three-day gap resets Day to 0 with no panel. From day 5 the streak wraps to 1, also
        // with no panel.
        Visit(3, 4);
        Assert.Equal(0, PlayerPrefs.GetInt("Day"));
        Assert.False(Find<Rewards>().dailyRewardPanel.activeSelf);

        Visit(1, 4);
        Assert.Equal(5, PlayerPrefs.GetInt("Day"));
        Assert.True(Find<Rewards>().dailyrewardimg[4].activeSelf);

        Visit(1, 5);
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));
        Assert.False(Find<Rewards>().dailyRewardPanel.activeSelf);
    }

    [Fact]
    public void DayOneRewardOnTheMainMenuIsOnlyCredited()
    {
        Wait(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));
        // On the main menu the day 1 claim only credits 50 + 50 = 100 and closes the panel, with
        // no scene change.
        Tap("Rewards.getDailyReward", "50");
        Wait(0.3f);
        Assert.Equal(100, Coins);
        Assert.False(Find<Rewards>().dailyRewardPanel.activeSelf);
        Assert.Equal("MainMenu", Host.ActiveScene);
    }

    [Fact]
    public void DayOneRewardOnTheSelectionScreenStartsTheEndlessGame()
    {
        Wait(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));
        Tap("MainMenuScript.play");
        Wait(3f);
        Tap("Levelselection.ENDLESS");
        // The same claim made from the endless button credits 100 and then loads the Level scene
        // within 6 seconds.
        Tap("dailyRewardEndless.getDailyReward", "50");
        Assert.Equal(100, Coins);
        Assert.True(Find<SelectionScript>().loadingpanel.activeSelf);
        Wait(6f);
        Assert.Equal("Level", Host.ActiveScene);
    }

    [Fact]
    public void SpecialOfferTimerNeverShowsSixtySeconds()
    {
        Wait(1.5f);
        // Seconds must roll from 0 to 59 with a minute taken, so 1.5 seconds in reads "4:59" and
        // never a 60 in the seconds field.
        Assert.Equal("4:59", Menu.timertxt.text);
    }

    [Fact]
    public void AdRewardIsSavedByTheCountUpAfterAnEarlierBackPress()
    {
        Wait(0.2f);
        Tap("MainMenuScript.SHOWCOINP");
        Tap("MainMenuScript.get100coins");
        // Back before the count-up ends saves 150. A full count-up then gives 250, and a count-up
        // followed by BACKCOIN gives 350, each ad paid once.
        Tap("MainMenuScript.BACKCOIN");
        Wait(3f);
        Tap("MainMenuScript.SHOWCOINP");
        Tap("MainMenuScript.get100coins");
        Wait(3f);
        Assert.Equal(250, Coins);
        Tap("MainMenuScript.get100coins");
        Wait(3f);
        Tap("MainMenuScript.BACKCOIN");
        Assert.Equal(350, Coins);
    }

    [Fact]
    public void ShareWorksAgainAfterAFailedShare()
    {
        // A failed share with the folder missing must not block the next one, which writes a
        // single PNG once the folder exists again.
        Directory.Delete(Application.persistentDataPath, true);
        Tap("MainMenuScript.shareScreenshot");
        Directory.CreateDirectory(Application.persistentDataPath);
        Wait(2f);
        Tap("MainMenuScript.shareScreenshot");
        Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.png"));
    }
}
