/*
 * Runs the menu scene that sits between the main menu and gameplay. It covers a modes panel, bird
 * and ring selection panels, a level grid, a coin panel that pays 100 coins for watching an ad,
 * and a story intro shown before level 1. Escape follows tempEscLevel, a depth counter that LEVELS
 * and ENDLESS raise and backtoModes lowers; Update routes Escape to the coin panel while iscoin is
 * set and ignores it while a level is loading. The chosen level is written to PlayerPrefs
 * "levelno" (0 for endless) before the "Level" scene loads asynchronously. Bird portraits animate
 * through coroutines that restart themselves until SelectionScript.coroutinbool is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using DG.Tweening;

public class Levelselection : MonoBehaviour
{
    public GameObject selectionScript, levelselectionpanel, BirdSelPanel, RingSelPanel, loadingpanel,
        startinstorypanel, MODESPANEL, plane, plane1, plane2, levelstorybird, startstoryparticle,
        coinpanel, stickspanel, TIP1, TIP2, TIP3, coinimg, dummyimage, bgTextImg, coinmoveimg;
    public GameObject[] locks, Levels, birdsandkids, ringpanel, topborder;
    public Text stikestxt, cointext;
    public GameObject initialixingtxt, loadingtxt, gamestarttext, NetText, Adtext;
    /// <summary>
    /// mode is true for story levels and false for endless. watchvideobool marks an ad reward not
    /// yet added to "Totalcoins". returnbool records that backfromcoins already saved that reward,
    /// so the count-up must not save it again.
    /// </summary>
    public static bool mode, levelstikeplus, modesplus, watchvideobool, returnbool;
    public static int count;
    /// <summary>
    /// Menu depth read by Update and checkcoinBack. It is 1 at the modes panel. At 2 and 3 Escape
    /// goes back toward the bird panel or the modes panel, and at 4 it leaves level selection.
    /// </summary>
    public int tempEscLevel = 1;
    public Sprite[] TopTextSprite;
    public Image topTextImage;
    /// <summary>
    /// temp holds the coins still to count up and getcoins the coins counted so far for the current
    /// reward.
    /// </summary>
    int temp, getcoins;
    /// <summary>
    /// isbtnpressedL blocks a second coin request until the reward finishes, the ad fails, or
    /// DeActiveImage clears it. isrewardedplyingL keeps one interstitial close from paying twice.
    /// </summary>
    bool isrewardedplyingL, isbtnpressedL;
    public static Levelselection instance = null;
    /// <summary>
    /// Value of "Totalcoins" when the coin button was pressed; the count-up displays its amounts on
    /// top of this value.
    /// </summary>
    int tempcoin;
    public bool isLoadingLevel;
    public bool iscoin;

    #region Eagle
    [Header("EG")]
    public GameObject Eopeneye;
    public GameObject Ecloseeye;
    public GameObject Emouthopen;
    public GameObject Emouthclose;
    #endregion

    #region Parrot
    [Header("PR")]
    public Image Popeneye;
    public GameObject Pmouthopen;
    public GameObject Pmouthclose;
    public GameObject ParrotFeather;
    #endregion

    #region Hmming Bird
    [Header("HB")]
    public GameObject HmmingOpenEye;
    public GameObject HmmingcloseEye;
    public GameObject Hmmingmouthclose;
    public GameObject hmmingopenmouth;
    public GameObject HmmingRightWing;
    public GameObject HmmingLeftWing;
    #endregion

    #region Sparow
    [Header("SP")]
    public GameObject SparowEyeOpen;
    public GameObject SparowEyeClose;
    public GameObject SparowLeftWing;
    public GameObject SparowRightWing;
    public GameObject Sparowtail;
    #endregion

    #region StartEagle
    [Header("SE")]
    public GameObject strtEagleEyeOpen;
    public GameObject strtEagleEyeClose;
    public GameObject strtEaglemouthClose;
    public GameObject strtEagleMouthOpen;
    #endregion

    #region BirdSelector
    [Header("BS")]
    public GameObject next;
    public GameObject previous;
    int birdIndex;
    public GameObject[] birdspanel;
    public GameObject buyImage, cageimage, selectbtn;
    bool adbool;
    #endregion

    void Awake()
    {
        // Only the first instance is stored; a later one leaves the static reference unchanged and
        // is not destroyed.
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// Copies the saved slider volumes onto the shared audio sources. It starts the portrait loops
    /// when the scene was entered for bird or ring selection, refreshes the level locks, and
    /// preloads an interstitial so it can be ready by the time get100coins runs.
    /// </summary>
    void Start()
    {
        adbool = true;
        watchvideobool = false;
        SoundMenager.Singlton.buttonclick.volume = othersound.slidval;
        SoundMenager.Singlton.eagle.volume = othersound.slidval;
        SoundMenager.Singlton.hummingbird.volume = othersound.slidval;
        SoundMenager.Singlton.sparrow.volume = othersound.slidval;
        SoundMenager.Singlton.parrot.volume = othersound.slidval;
        SoundMenager.Singlton.startingstory.volume = othersound.slidval;
        SoundMenager.Singlton.main1.volume = VolumeValueChange.slidval;
        if (MainMenuScript.forbirdselection)
        {
            StartCoroutine(eagleAnimation());
            StartCoroutine(HammingbirdAnim());
            StartCoroutine(parroteyemovement());
            StartCoroutine(SparowImgeAnim());
        }
        if (MainMenuScript.forringselection)
        {
            StartCoroutine(eagleAnimation());
            StartCoroutine(HammingbirdAnim());
            StartCoroutine(parroteyemovement());
            StartCoroutine(SparowImgeAnim());
        }
        startstoryparticle.SetActive(false);
        StartCoroutine(unlockfunctionality());
        admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
        admob.Admob.Instance().loadInterstitial();
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // While iscoin is set the depth switch is skipped, and the block below closes the coin
            // panel instead.
            if (!isLoadingLevel && !iscoin)
            {
                switch (tempEscLevel)
                {
                    case 1:
                        MODEBACK();
                        break;
                    case 2:
                        if (MainMenuScript.forringselection)
                        {
                            selectionScript.GetComponent<SelectionScript>().backtobirdspanel();
                        }
                        else
                        {
                            backtoModes();
                        }
                        break;
                    case 3:
                        selectionScript.GetComponent<SelectionScript>().backtobirdspanel();
                        break;
                    case 4:
                        // In endless mode there is no level grid, so Escape at depth 4 does
                        // nothing.
                        if (!GameManager.isendless)
                        {
                            selectionScript.GetComponent<SelectionScript>().backfromlevelselection();
                        }
                        break;
                }
            }
            if (iscoin)
            {
                checkcoinBack();
            }
        }
    }

    /// <summary>
    /// Enters story mode: raises the depth to 2, starts the portrait loops, clears the endless flag
    /// on GameManager and shows bird selection.
    /// </summary>
    public void LEVELS()
    {
        tempEscLevel++;
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        Emouthopen.SetActive(true);
        StartCoroutine(eagleAnimation());
        StartCoroutine(HammingbirdAnim());
        StartCoroutine(parroteyemovement());
        StartCoroutine(SparowImgeAnim());
        mode = true;
        GameManager.isendless = false;
        BirdSelPanel.SetActive(true);
        MODESPANEL.SetActive(false);
        changeTopImage(1);
    }
    /// <summary>
    /// Call sites use 0 for the modes panel, 1 for bird selection, 2 for ring selection, 3 for the
    /// coin panel and 4 for the sticks panel. The index must exist in TopTextSprite. Both title
    /// tweens restart, so the title animates again on every change.
    /// </summary>
    public void changeTopImage(int imageIndex)
    {
        topTextImage.sprite = TopTextSprite[imageIndex];
        topTextImage.GetComponent<DOTweenAnimation>().DORestart(false);
        bgTextImg.GetComponent<DOTweenAnimation>().DORestart(false);
    }
    public void levelsstikes()
    {
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        changeTopImage(4);
        stickspanel.SetActive(true);
    }

    /// <summary>
    /// From here on Escape is ignored in this scene. Level 1 first plays the story intro (10 s) and
    /// then the loading text (5 s), 15 s in all; any other level goes straight to the loading text.
    /// </summary>
    public void levels(int levelno)
    {
        isLoadingLevel = true;
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        PlayerPrefs.SetInt("levelno", levelno);
        levelselectionpanel.SetActive(false);
        if (PlayerPrefs.GetInt("levelno") == 1)
        {
            MODESPANEL.SetActive(false);
            StartCoroutine(StartingStoryPanel());
            startstoryparticle.SetActive(true);
        }
        else
        {
            loadingpanel.SetActive(true);
            StartCoroutine(loadingtext());
        }
    }
    /// <summary>
    /// Shows three text stages for 1.5 s, 1.5 s and 2 s, so the "Level" scene starts loading 5 s
    /// after this begins.
    /// </summary>
    IEnumerator loadingtext()
    {
        TIP3.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        initialixingtxt.SetActive(false);
        loadingtxt.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        loadingtxt.SetActive(false);
        gamestarttext.SetActive(true);
        yield return new WaitForSeconds(2f);
        StartCoroutine(GamePlay());
    }
    /// <summary>
    /// Hides the selection UI and shows the story scene for 10 s, then hands over to the same
    /// loading sequence that other levels use.
    /// </summary>
    IEnumerator StartingStoryPanel()
    {
        RingSelPanel.SetActive(false);
        coinimg.SetActive(false);
        foreach (GameObject border in topborder)
        {
            border.SetActive(false);
        }
        foreach (GameObject panel in ringpanel)
        {
            panel.SetActive(false);
        }
        levelstorybird.SetActive(false);
        plane.SetActive(false);
        plane1.SetActive(false);
        plane2.SetActive(true);
        startinstorypanel.SetActive(true);
        StartCoroutine(StartingStoryEgale());
        foreach (GameObject birdsandkid in birdsandkids)
        {
            birdsandkid.SetActive(true);
        }
        yield return new WaitForSeconds(10f);
        startinstorypanel.SetActive(false);
        loadingpanel.SetActive(true);
        StartCoroutine(loadingtext());
    }
    /// <summary>
    /// Toggles the eagle's eyes and mouth every 0.4 s and restarts itself with no stop condition.
    /// It runs until the scene is unloaded.
    /// </summary>
    IEnumerator StartingStoryEgale()
    {
        yield return new WaitForSeconds(0.4f);
        strtEagleEyeOpen.SetActive(true);
        strtEagleEyeClose.SetActive(false);
        strtEaglemouthClose.SetActive(true);
        strtEagleMouthOpen.SetActive(false);
        yield return new WaitForSeconds(0.4f);
        strtEagleEyeOpen.SetActive(false);
        strtEagleEyeClose.SetActive(true);
        strtEaglemouthClose.SetActive(false);
        strtEagleMouthOpen.SetActive(true);
        StartCoroutine(StartingStoryEgale());
    }
    public void selection()
    {
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        levelselectionpanel.SetActive(true);
    }
    /// <summary>
    /// Level x uses index x-1 in locks and Levels. The levels cleared, 1 to the saved "Unlock"
    /// value, and the next one are shown as open. When the key is missing, only level 1 is open.
    /// </summary>
    IEnumerator unlockfunctionality()
    {
        for (int x = 1; x < locks.Length + 1; x++)
        {
            int Unlock = PlayerPrefs.GetInt("Unlock");

            if (x <= Unlock + 1)
            {
                locks[x - 1].SetActive(false);
                Levels[x - 1].SetActive(true);
            }
        }
        yield return new WaitForSeconds(0.5f);

    }
    /// <summary>
    /// Stored in a static field on GameManager, so the value carries over to the "Level" scene.
    /// </summary>
    public void difficulties(int difficultyno)
    {
        GameManager.difficultyLevel = difficultyno;
    }

    /// <summary>
    /// Plays the click sound and loads "MainMenu" asynchronously.
    /// </summary>
    public void MODEBACK()
    {
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        StartCoroutine(backtoMain());
    }

    /// <summary>
    /// Setting iscoin makes Escape call checkcoinBack. Clearing returnbool lets the next count-up
    /// save its 100 coins.
    /// </summary>
    public void modescoin()
    {
        iscoin = true;
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        changeTopImage(3);
        coinpanel.SetActive(true);
        returnbool = false;
    }
    /// <summary>
    /// Endless mode stores level 0, resets selection to bird 0 and saves that index. It then shows
    /// bird 0 as ready to select, with no buy or cage image. count rises by one on each call.
    /// </summary>
    public void ENDLESS()
    {
        StartCoroutine(eagleAnimation());
        StartCoroutine(HammingbirdAnim());
        StartCoroutine(parroteyemovement());
        StartCoroutine(SparowImgeAnim());
        tempEscLevel++;
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        mode = false;
        GameManager.isendless = true;
        count++;
        PlayerPrefs.SetInt("levelno", 0);
        BirdSelPanel.SetActive(true);

        birdIndex = 0;
        birdspanel[birdIndex].SetActive(true);
        PlayerPrefs.SetInt("birdIndex", birdIndex);
        changeTopImage(1);
        MODESPANEL.SetActive(false);

        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.eagle);
        }
        if (birdIndex == 0)
        {
            buyImage.SetActive(false);
            cageimage.SetActive(false);
            selectbtn.SetActive(true);
        }
    }
    /// <summary>
    /// The first press snapshots the total and sets up a 100-coin reward. It tries a Unity Ads
    /// video first and then an AdMob interstitial. When no ad can be shown, a message appears for 2
    /// s. A press while a reward is still in progress only shows the ad message.
    /// </summary>
    public void get100coins()
    {
        if (!isbtnpressedL)
        {
            tempcoin = PlayerPrefs.GetInt("Totalcoins");
            isbtnpressedL = true;
            temp = 100;
            getcoins = 0;
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {

                #region UnityAd
                // The video result comes back through HandleShowResult, which starts the coin
                // count-up.
                if (Advertisement.IsReady())
                {
                    ShowOptions options = new ShowOptions();
                    options.resultCallback += HandleShowResult;
                    Advertisement.Show(options);
                    AnalyticsEvent.AdStart(true);
                }
                #endregion
                #region AdmobAd
                else if (admob.Admob.Instance().isInterstitialReady())
                {
                    // Cleared so that the next close event of this interstitial pays exactly once.
                    isrewardedplyingL = false;
                    admob.Admob.Instance().showInterstitial();
                    // The handler is attached after showInterstitial and removed on close.
                    admob.Admob.Instance().interstitialEventHandler += interstitialHandler;
                }
                else
                {
                    // Online but no ad is ready: the ad message shows, and DeActiveImage hides it
                    // and re-enables the button after 2 s.
                    dummyimage.SetActive(true);
                    NetText.SetActive(false);
                    Adtext.SetActive(true);
                    StartCoroutine(DeActiveImage());
                }
                #endregion
            }
            else
            {
                // Offline: the network message shows instead, with the same 2 s reset.
                dummyimage.SetActive(true);
                NetText.SetActive(true);
                Adtext.SetActive(false);
                StartCoroutine(DeActiveImage());
            }
        }
        else
        {
            dummyimage.SetActive(true);
            NetText.SetActive(false);
            Adtext.SetActive(true);
            StartCoroutine(DeActiveImage());
        }
    }
    /// <summary>
    /// Closes the coin panel on Escape. Depths 1 and 3 go through backfromcoins. Depth 2 raises the
    /// depth and returns to the bird panel through SelectionScript. Any other depth only closes the
    /// panel.
    /// </summary>
    void checkcoinBack()
    {
        coinpanel.SetActive(false);
        iscoin = false;
        switch (tempEscLevel)
        {
            case 1:
                backfromcoins();
                break;
            case 2:
                tempEscLevel++;
                selectionScript.GetComponent<SelectionScript>().backtobirdspanel();
                break;
            case 3:
                backfromcoins();
                break;
        }
    }
    /// <summary>
    /// Counts the reward up in steps of 10 every 0.23 s through Invoke. With temp at 100, ten calls
    /// show tempcoin+10 up to tempcoin+100 in turn, and the eleventh call, about 2.3 s after the
    /// first, ends the count.
    /// </summary>
    public void getcoinsafterAd()
    {
        if (temp > 0)
        {
            temp -= 10;
            getcoins += 10;
            cointext.text = (tempcoin + getcoins).ToString();
            coinmoveimg.SetActive(true);
            coinmoveimg.GetComponent<DOTweenAnimation>().DORestart(false);
            Invoke("getcoinsafterAd", 0.23f);
        }
        else
        {
            coinmoveimg.SetActive(false);
            isbtnpressedL = false;
            // If the player left the coin panel during the count, backfromcoins has already added
            // the 100 coins and set returnbool, so they are not added a second time here.
            if (!returnbool)
            {
                PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt("Totalcoins") + 100);
                watchvideobool = false;
            }
        }
    }
    /// <summary>
    /// A finished or skipped video both pay the reward. A failed one only re-enables the coin
    /// button.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                getcoinsafterAd();
                watchvideobool = true;
                AnalyticsEvent.AdComplete(true);
                break;

            case ShowResult.Skipped:
                getcoinsafterAd();
                watchvideobool = true;
                AnalyticsEvent.AdComplete(true);
                break;

            case ShowResult.Failed:
                isbtnpressedL = false;
                break;
        }
    }
    /// <summary>
    /// On close the handler detaches itself, so later interstitials shown elsewhere do not pay
    /// coins. It also preloads the next ad. A load failure only re-enables the button.
    /// </summary>
    void interstitialHandler(string eventName, string message)
    {
        if (eventName == admob.AdmobEvent.onAdClosed)
        {
            admob.Admob.Instance().interstitialEventHandler -= interstitialHandler;
            if (!isrewardedplyingL)
            {
                getcoinsafterAd();
                isrewardedplyingL = true;
                watchvideobool = true;
            }
            admob.Admob.Instance().loadInterstitial();
        }
        else if (eventName == admob.AdmobEvent.onAdFailedToLoad)
        {
            isbtnpressedL = false;
        }
    }
    /// <summary>
    /// Hides the message and releases the button after 2 s.
    /// </summary>
    IEnumerator DeActiveImage()
    {
        yield return new WaitForSeconds(2);
        isbtnpressedL = false;
        dummyimage.SetActive(false);
    }
    /// <summary>
    /// When the scene was entered for bird selection, going back loads the main menu. Otherwise it
    /// returns to the modes panel, resets the selection to bird 0 and saves that index.
    /// </summary>
    public void backtoModes()
    {
        tempEscLevel--;
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        if (MainMenuScript.forbirdselection)
        {
            StartCoroutine(backtoMain());
        }
        else
        {
            MODESPANEL.SetActive(true);
            BirdSelPanel.SetActive(false);
            changeTopImage(0);
            birdIndex = 0;
            birdspanel[birdIndex].SetActive(true);
            PlayerPrefs.SetInt("birdIndex", birdIndex);
        }
    }
    IEnumerator backtoMain()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("MainMenu");
        yield return async;
    }
    IEnumerator GamePlay()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("Level");
        yield return async;
    }
    /// <summary>
    /// watchvideobool still being set means the count-up has not saved the reward yet, so it is
    /// saved here and returnbool stops the count-up from adding it again. The title then goes back
    /// to the panel that opened the coin panel, using the flag SelectionScript set.
    /// </summary>
    public void backfromcoins()
    {
        iscoin = false;
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        if (watchvideobool)
        {
            PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt("Totalcoins") + 100);
            watchvideobool = false;
            returnbool = true;
        }
        coinpanel.SetActive(false);
        if (SelectionScript.birdcoinplus)
        {
            changeTopImage(1);
            SelectionScript.birdcoinplus = false;
        }
        else if (SelectionScript.ringcoinplus)
        {
            changeTopImage(2);
            SelectionScript.ringcoinplus = false;
        }
        else
        {
            changeTopImage(0);
        }
    }
    public void backfromstikes()
    {
        stickspanel.SetActive(false);
    }
    #region 
    /// <summary>
    /// Blinks the eagle on a 1 s cycle and starts a new pass after each one. When
    /// SelectionScript.coroutinbool is set, this loop ends and clears the flag.
    /// </summary>
    public IEnumerator eagleAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        Eopeneye.SetActive(false);
        Ecloseeye.SetActive(true);
        Emouthopen.SetActive(true);
        Emouthclose.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Ecloseeye.SetActive(false);
        Eopeneye.SetActive(true);
        Emouthopen.SetActive(false);
        Emouthclose.SetActive(true);
        if (!SelectionScript.coroutinbool)
        {
            StartCoroutine(eagleAnimation());
        }
        else
        {
            StopCoroutine(eagleAnimation());
            SelectionScript.coroutinbool = false;
        }
    }
    /// <summary>
    /// When the "parrot" key is 1, the mouth opens and the feather tween restarts on each pass.
    /// Otherwise the feather tween pauses and only the eye blinks, through fillAmount 0 and 1. The
    /// second wait uses real time and so ignores Time.timeScale.
    /// </summary>
    IEnumerator parroteyemovement()
    {
        if (PlayerPrefs.GetInt("parrot") == 1)
        {
            yield return new WaitForSeconds(0.5f);
            Popeneye.fillAmount = 0;
            Pmouthopen.SetActive(true);
            Pmouthclose.SetActive(false);
            yield return new WaitForSecondsRealtime(0.5f);
            Pmouthopen.SetActive(false);
            Pmouthclose.SetActive(true);
            Popeneye.fillAmount = 1;
            ParrotFeather.GetComponent<DOTweenAnimation>().DORestart(false);
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            Popeneye.fillAmount = 0;
            ParrotFeather.GetComponent<DOTweenAnimation>().DOPause();
            Pmouthclose.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            Popeneye.fillAmount = 1;
        }
        if (!SelectionScript.coroutinbool)
        {
            StartCoroutine(parroteyemovement());
        }
        else
        {
            StopCoroutine(parroteyemovement());
            SelectionScript.coroutinbool = false;
        }
    }
    /// <summary>
    /// When the "hummingbird" key is 1, the mouth moves and both wing tweens restart each cycle.
    /// Otherwise the wings pause and only the eyes blink. It stops on coroutinbool in the same way
    /// as the eagle loop.
    /// </summary>
    IEnumerator HammingbirdAnim()
    {
        if (PlayerPrefs.GetInt("hummingbird") == 1)
        {
            yield return new WaitForSeconds(0.5f);
            HmmingOpenEye.SetActive(true);
            HmmingcloseEye.SetActive(false);
            hmmingopenmouth.SetActive(false);
            Hmmingmouthclose.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            HmmingOpenEye.SetActive(false);
            HmmingcloseEye.SetActive(true);
            hmmingopenmouth.SetActive(true);
            Hmmingmouthclose.SetActive(false);
            HmmingRightWing.GetComponent<DOTweenAnimation>().DORestart(false);
            HmmingLeftWing.GetComponent<DOTweenAnimation>().DORestart(false);
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            HmmingOpenEye.SetActive(true);
            HmmingcloseEye.SetActive(false);
            Hmmingmouthclose.SetActive(true);
            HmmingRightWing.GetComponent<DOTweenAnimation>().DOPause();
            HmmingLeftWing.GetComponent<DOTweenAnimation>().DOPause();
            yield return new WaitForSeconds(0.5f);
            HmmingOpenEye.SetActive(false);
            HmmingcloseEye.SetActive(true);
        }
        if (!SelectionScript.coroutinbool)
        {
            StartCoroutine(HammingbirdAnim());
        }
        else
        {
            StopCoroutine(HammingbirdAnim());
            SelectionScript.coroutinbool = false;
        }
    }
    /// <summary>
    /// When the "sparrow" key is 1 both wings stay shown; otherwise they stay hidden. The eyes
    /// blink every 0.5 s either way.
    /// </summary>
    IEnumerator SparowImgeAnim()
    {
        if (PlayerPrefs.GetInt("sparrow") == 1)
        {
            yield return new WaitForSeconds(0.5f);
            SparowEyeOpen.SetActive(true);
            SparowEyeClose.SetActive(false);
            SparowLeftWing.SetActive(true);
            SparowRightWing.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            SparowEyeOpen.SetActive(false);
            SparowEyeClose.SetActive(true);
            SparowLeftWing.SetActive(true);
            SparowRightWing.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            SparowEyeOpen.SetActive(true);
            SparowEyeClose.SetActive(false);
            SparowLeftWing.SetActive(false);
            SparowRightWing.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            SparowEyeOpen.SetActive(false);
            SparowEyeClose.SetActive(true);
            SparowLeftWing.SetActive(false);
            SparowRightWing.SetActive(false);
        }
        if (!SelectionScript.coroutinbool)
        {
            StartCoroutine(SparowImgeAnim());
        }
        else
        {
            StopCoroutine(SparowImgeAnim());
            SelectionScript.coroutinbool = false;
        }
    }
    /// <summary>
    /// Restarts all four portrait loops and clears coinbool, so the loops do not stop on their
    /// first pass.
    /// </summary>
    public void startanimback()
    {
        StartCoroutine(eagleAnimation());
        StartCoroutine(HammingbirdAnim());
        StartCoroutine(parroteyemovement());
        StartCoroutine(SparowImgeAnim());
        SelectionScript.coroutinbool = false;
    }
}
#endregion
