/*
 * Runs the main menu. It opens and closes panels, records which panel is on screen as an order
 * pair that the Escape key reads, and leaves for the Selection scene. Coin totals are stored in
 * PlayerPrefs under "Totalcoins". After an ad, the reward path counts the on-screen figure up in
 * steps and saves the 100 coins either when the count ends or when a back button closes the panel
 * first; the static flags watchvideobool and returnbool decide which. Start also sets up
 * notifications, ads, frame rate, the parrot sound loop and the join or daily reward check, and a
 * screenshot can be handed to the Android share sheet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System;

public class MainMenuScript : MonoBehaviour
{
    /// <summary>
    /// Assigned partway through Start, so until then it does not refer to this object.
    /// </summary>
    public static MainMenuScript instance;
    public GameObject mainpanel, settingpanel, quitpanel, SPINPANEL, MOREGAMESPANEL, SHOPPANEL, COINPANEL, dailyRewardP, STIKEPANEL, loadingpanel, volumepanel, extrapanel;
    private bool isProcessing = false;
    /// <summary>
    /// startX and startY are fractions of the screen where the capture starts. valueX and valueY
    /// give the capture size in ten-thousandths of the screen with integer division, so 1000 on a
    /// 1080-pixel-wide screen gives 1080 * 1000 / 10000 = 108 pixels.
    /// </summary>
    public float startX = 0;
    public float startY = 0;
    public int valueX = 1000;
    public int valueY = 1000;
    /// <summary>
    /// Statics survive scene loads: forbirdselection and forringselection are set before leaving
    /// for the Selection scene, and if still set they make the next menu Start open the shop
    /// straight away.
    /// </summary>
    public static bool forbirdselection, forringselection,formode, forstikespanel, forbirdcoinplus;
    public Text diamondTxt, cointext,shopcointxt;
    public Sprite[] TopTextSprite;
    public Image topTextImage;
    public GameObject freespin,sharebtn, coinmoveimg, shopmoveimg, Maincoinmoveimg;
    private int totalcoins;
    /// <summary>
    /// isGameStart limits first-launch work to once per app run. watchvideobool marks a finished ad
    /// whose 100 coins are not yet saved, and returnbool marks that a back button has already saved
    /// them.
    /// </summary>
    public static bool isGameStart,shopcoin,watchvideobool,returnbool;
    public GameObject dummyimage,bgTextImg, specialofferbtn, NetText, Adtext;
    private GameObject lastPanelText;
    /// <summary>
    /// temp is the part of the 100 reward coins still to animate and getcoins the part already
    /// shown; tempcoin holds the stored total at the moment of the press.
    /// </summary>
    private int temp, getcoins;
    private float minutes,seconds;
    public Text timertxt;
    /// <summary>
    /// Stops one interstitial close from starting the coin count more than once.
    /// </summary>
    private bool isRewardPlaying;
    /// <summary>
    /// Blocks a new reward request until the count ends, an ad fails or a 3-second notice times
    /// out.
    /// </summary>
    private bool isBtnPressed;
    private int tempcoin;
    /// <summary>
    /// The order names the screen group (0 main, 1 settings, 2 shop, 3 spin wheel, 4 daily reward,
    /// 5 special offer) and the sub order names the panel within it; checkOnEsc maps the pair to a
    /// back or quit action.
    /// </summary>
    private int tempEscOrder;
    private int tempEscSubOrder;
    public wheel wheelScriptObj;
    public GameObject textpanel100coinmain;
    public Text warningTxt;
    /// <summary>
    /// Has effect only because Start turns vSync off first.
    /// </summary>
    public int targetFrameRate = 30;
    private static OneSignal.NotificationOpened kk;

    /// <summary>
    /// Registered with OneSignal in Awake; it takes no action when a notification is opened.
    /// </summary>
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {

    }


    void Awake()
    {

        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
  .HandleNotificationOpened(HandleNotificationOpened)
  .EndInit();

        // Notifications that arrive while the app is open are shown as system notifications.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;


    }
    /// <summary>
    /// The open and back methods call this so that Escape follows the panel on screen; a pair with
    /// no case in checkOnEsc makes Escape do nothing.
    /// </summary>
    public void assigningOrder(int order,int subOrder)
    {
        tempEscOrder = order;
        tempEscSubOrder = subOrder;
    }
    void Start()
    {
        watchvideobool = false;
        // vSync must be off, or the frame rate target below is ignored.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = targetFrameRate;
        BGMusicScript.Instance.play();
        // Runs once per app run, because the static flag keeps its value when the menu scene is
        // loaded again.
        if (!isGameStart)
        {
            PlayerPrefs.SetInt("SetInApp", 1);
            isGameStart = true;
            AnalyticsEvent.GameStart();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        totalcoins = PlayerPrefs.GetInt("Totalcoins");
        // The 50 joining coins are added on the first menu start only.
        if (PlayerPrefs.GetInt("joiningcoins") != 1) { PlayerPrefs.SetInt("Totalcoins", totalcoins + 50); PlayerPrefs.SetInt("joiningcoins", 1); }
        diamondTxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        SoundMenager.Singlton.parrot.volume = othersound.slidval;
        // Back from Selection after a shop buy button, the shop opens over the main panel and the
        // flag is cleared so later menu loads open normally. If both flags are set, only the bird
        // one is handled and cleared here.
        if (forbirdselection)
        {
            assigningOrder(2, 0);
            SHOPPANEL.SetActive(true);
            mainpanel.SetActive(false);
            changeTopImage(6);
            shopcointxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
            forbirdselection = false;
        }
        else if (forringselection)
        {
            assigningOrder(2, 0);
            SHOPPANEL.SetActive(true);
            mainpanel.SetActive(false);
            changeTopImage(6);
            shopcointxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
            forringselection = false;
        }
        if (PlayerPrefs.GetInt("FREESPIN") == 1)
        {
            freespin.SetActive(true);

        }
        // The parrot loop starts only if other sounds are on when the menu starts.
        if (othersound.slidval > 0)
        {
            StartCoroutine(afterfivesec());
        }
        instance = this;
        // The reward check is delayed so it runs on a later frame.
        StartCoroutine(checkRewardCondition());
        admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
        admob.Admob.Instance().loadInterstitial();
 
        // With RemoveAllAds at 1 only the banner is skipped; the interstitial above is still
        // loaded.
        if( PlayerPrefs.GetInt("RemoveAllAds") != 1)
        {
            admob.Admob.Instance().showBannerRelative(new admob.AdSize(350, 60), admob.AdPosition.BOTTOM_CENTER, 0, "MP");
        }
    }
 
    /// <summary>
    /// Plays the parrot sound 3 s after starting, stops it 3 s later and starts a new copy of
    /// itself, a 6-second cycle that lasts until this object is disabled or destroyed.
    /// </summary>
    IEnumerator afterfivesec()
    {
        yield return new WaitForSeconds(3f);
        SoundMenager.Singlton.PlaySound(SoundGame.parrot);
        yield return new WaitForSeconds(3f);
        SoundMenager.Singlton.StopSound(SoundGame.parrot);
        StartCoroutine(afterfivesec());
    }

    /// <summary>
    /// After 0.1 s it gives the joining reward when GameJoin is not 1 and the daily reward
    /// otherwise, then refreshes both coin labels from the stored total.
    /// </summary>
    IEnumerator checkRewardCondition()
    {
        yield return new WaitForSeconds(0.1f);
        if (PlayerPrefs.GetInt("GameJoin") != 1)
        {
            StartCoroutine(Rewards.singleton.joiningReward());
        }
        else
        {
            Rewards.singleton.dailyRewardd();
        }
        diamondTxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        cointext.text = PlayerPrefs.GetInt("Totalcoins").ToString();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            checkOnEsc();
        }
        minutes = specialofferTimerText.Instance.minutes;
        seconds = specialofferTimerText.Instance.seconds;
        // Once the offer timer reports ready, the button hides at 0:00 or after the offer has been
        // bought (specialoffer is 1).
        if (specialofferTimerText.check)
        {
            if ((minutes == 0 && seconds == 0) || PlayerPrefs.GetInt("specialoffer") == 1)
            {
                specialofferbtn.SetActive(false);
                specialofferbtn.GetComponent<DG.Tweening.DOTweenAnimation>().DOPause();
            }
            else
            {
                // Argument 0 is seconds and argument 1 is minutes, so minutes 4 and seconds 7 show
                // as "4:07".
                timertxt.text = string.Format("{1:0}:{0:00}", seconds, minutes);
            }
        }
    }
    private void checkOnEsc()
    {
        
        switch (tempEscOrder)
        {
            case 0 :         
                {
                    // On the main screen, Escape opens the quit prompt, and pressing it again with
                    // the prompt open answers no.
                    if (tempEscSubOrder == 0) { quit(); }
                    else if (tempEscSubOrder == 1) { quitno(); }
                    else if (tempEscSubOrder == 2) { moregamesNO(); }
                    else if (tempEscSubOrder == 3) { BACKCOIN(); }
                }
                break;
            case 1 :
                {
                    if (tempEscSubOrder == 0) { settingback(); }
                    else if (tempEscSubOrder == 1) { volumeback(); }
                }
                break;
            // The coin panel and the sticker panel opened from the shop both set sub order 1, so
            // Escape runs both back methods to close whichever is open.
            case 2:
                {
                    if (tempEscSubOrder == 0) { BACKSHOP(); }
                    else if (tempEscSubOrder == 1) {BACKCOIN(); BACKSTIKES(); }
                }
                break;
            case 3:
                {
                    wheelScriptObj.BACKSPIN();
                }
                break;
            case 4:
                {
                    Rewards.singleton.closeDailyreward();
                }
                break;
            case 5:
                {
                    Rewards.singleton.SPECIALOFFERBACK();
                }
                break;
        }
    }
    /// <summary>
    /// Sets order (0,1) so that the next Escape calls quitno.
    /// </summary>
    void quit()
    {
        assigningOrder(0, 1);
        quitpanel.SetActive(true);
        changeTopImage(10);
    }
    public void maincoinpanel()
    {
        textpanel100coinmain.SetActive(true);
    }
    public void NOOOcoinpanel()
    {
        textpanel100coinmain.SetActive(false);
    }
    public void Yescoinpanel()
    {
        // Invoke finds the method by its name string, so renaming Yescoinpane11l breaks this
        // without a compile error.
        Invoke("Yescoinpane11l", 1);

    }
    public void Yescoinpane11l()
    {
        textpanel100coinmain.SetActive(false);

    }
    /// <summary>
    /// formode false and the bird flag mark a shop-style visit; the Selection scene loads after 0.5
    /// s.
    /// </summary>
    public void buybirdcoinp()
    {
        forbirdselection = true;
        formode = false;
        extrapanel.SetActive(true);
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        StartCoroutine(RBSelection());
    }
    public void buyringcoinp()
    {
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        extrapanel.SetActive(true);
        formode = false;

        forringselection = true;
        StartCoroutine(RBSelection());
    }
    /// <summary>
    /// Marks the joining coins as taken and shows the loading panel; loadingtext waits 2 s and
    /// RBSelection another 0.5 s before the load starts.
    /// </summary>
    public void play()
    {
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        SoundMenager.Singlton.StopSound(SoundGame.parrot);
        }
        PlayerPrefs.SetInt("joiningcoins", 1);
        formode = true;
        loadingpanel.SetActive(true);
        StartCoroutine(loadingtext());
    }
    IEnumerator loadingtext()
    {
        yield return new WaitForSeconds(2);
        StartCoroutine(RBSelection());
    }

    /// <summary>
    /// Order (0,3) makes Escape call BACKCOIN. Clearing returnbool lets the next completed count
    /// save its 100 coins.
    /// </summary>
    public void SHOWCOINP()
    {
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        assigningOrder(0, 3);
        COINPANEL.SetActive(true);
        returnbool = false;
        cointext.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        changeTopImage(8);
    }
    /// <summary>
    /// shopcoin makes BACKCOIN return to the shop title and order instead of the main menu.
    /// </summary>
    public void shopSHOWCOINP()
    {
        assigningOrder(2, 1);
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        COINPANEL.SetActive(true);
        returnbool = false;
        cointext.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        shopcoin = true;
        changeTopImage(8);
    }
    public void SHOWSTIKEP()
    {
        assigningOrder(2,1);
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        STIKEPANEL.SetActive(true);
        changeTopImage(9);
    }

    /// <summary>
    /// One press asks for an ad worth 100 coins: Unity Ads first, then an AdMob interstitial. With
    /// no network or no ad ready, a notice shows for 3 s. A press while a request is running only
    /// shows the ad notice.
    /// </summary>
    public void get100coins()
    {
        if (!isBtnPressed)
        {
            tempcoin = PlayerPrefs.GetInt("Totalcoins");
            isBtnPressed = true;
            temp = 100;
            getcoins = 0;
            // Offline: the network text shows and DeActiveImage frees the button after 3 s.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                dummyimage.SetActive(true);
                NetText.SetActive(true);
                Adtext.SetActive(false);
                StartCoroutine(DeActiveImage());
            }
            else
            {
                if (Advertisement.IsReady())
                {
                    ShowOptions options = new ShowOptions();
                    options.resultCallback += HandleShowResult;
                    Advertisement.Show(options);
                    AnalyticsEvent.AdStart(true);
                }
                else
                {
                    // If neither ad network is ready the ad notice shows until the button frees.
                    if (admob.Admob.Instance().isInterstitialReady())
                    {
                        // Cleared so the close event of this interstitial can start the count.
                        isRewardPlaying = false;
                        admob.Admob.Instance().showInterstitial();
                        // The handler is added on every interstitial shown and removed on close.
                        admob.Admob.Instance().interstitialEventHandler += interstitialHandler;
                    }
                    else
                    {
                        dummyimage.SetActive(true);
                        NetText.SetActive(false);
                        Adtext.SetActive(true);
                        StartCoroutine(DeActiveImage());
                    }
                }
            }
        }
        else
        {
            // DeActiveImage also clears isBtnPressed when its 3 s are up.
            dummyimage.SetActive(true);
            NetText.SetActive(false);
            Adtext.SetActive(true);
            StartCoroutine(DeActiveImage());
        }


    }
    /// <summary>
    /// Each call moves 10 coins from temp to getcoins and shows tempcoin plus getcoins, then calls
    /// itself again 0.23 s later. With tempcoin 250 the labels run 260, 270 … 350 over ten steps,
    /// about 2.3 s.
    /// </summary>
    public void getcoinsafterAd()
    {


        if (temp > 0)
        {
            temp -= 10;
            getcoins += 10;
            diamondTxt.text = (tempcoin + getcoins).ToString();
            cointext.text = (tempcoin + getcoins).ToString();
            shopcointxt.text = (tempcoin + getcoins).ToString();
            Maincoinmoveimg.SetActive(true);
            coinmoveimg.SetActive(true);
            shopmoveimg.SetActive(true);
            Maincoinmoveimg.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
            shopmoveimg.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
            coinmoveimg.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
            // Invoke uses the name string, so this method must keep its name.
            Invoke("getcoinsafterAd", 0.23f);
        }
        else
        {
            Maincoinmoveimg.SetActive(false);
            coinmoveimg.SetActive(false);
            shopmoveimg.SetActive(false);
            // The stored total is written here only if no back button saved the coins during the
            // count; otherwise BACKSHOP or BACKCOIN has already added them.
            if (!MainMenuScript.returnbool)
            {
                PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt("Totalcoins") + 100);
                MainMenuScript.watchvideobool = false;
            }
             
            isBtnPressed = false;

        }
    }

    /// <summary>
    /// A skipped video pays the same as a finished one; a failed show frees the button without
    /// coins.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    getcoinsafterAd();
                    // Set after the first step, so it stays true until the count ends unless a
                    // back button saves the coins first.
                    watchvideobool = true;
                    AnalyticsEvent.AdComplete(true);
                } break;
            case ShowResult.Skipped:
                {
                    getcoinsafterAd();
                    watchvideobool = true;
                    AnalyticsEvent.AdComplete(true);
                } break;
            case ShowResult.Failed:
                {
                    isBtnPressed = false;
                } break;
        }
    }
    /// <summary>
    /// Pays after the interstitial closes and then loads the next one; a load failure only frees
    /// the button.
    /// </summary>
    void interstitialHandler(string eventName, string message)
    {
        if (eventName == admob.AdmobEvent.onAdClosed)
        {
            // Removed first so that the next shown interstitial adds the handler exactly once.
            admob.Admob.Instance().interstitialEventHandler -= interstitialHandler;
            if (!isRewardPlaying)
            {
                isRewardPlaying = true;
                getcoinsafterAd();
                watchvideobool = true;
            }
            admob.Admob.Instance().loadInterstitial();
        }

        else if (eventName == admob.AdmobEvent.onAdFailedToLoad)
        {
            isBtnPressed = false;
        }

    }

    /// <summary>
    /// Hides the notice and frees the reward button after 3 s.
    /// </summary>
    IEnumerator DeActiveImage()
    {
        yield return new WaitForSeconds(3f);
        isBtnPressed = false;
        dummyimage.SetActive(false);
    }

    /// <summary>
    /// Sets the Escape order back to the shop (2,0) and refreshes both coin labels from the stored
    /// total.
    /// </summary>
    public void BACKSTIKES()
    {
        assigningOrder(2, 0);
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        diamondTxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        shopcointxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        STIKEPANEL.SetActive(false);
        mainpanel.SetActive(true);
        changeTopImage(6);
    }
    public void BACKSHOP()
    {
        assigningOrder(0, 0);
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
            // An unsaved ad reward is written now and returnbool is set, so the end of the count
            // does not add it again.
            if (watchvideobool)
            {
                PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt("Totalcoins") + 100);
                watchvideobool = false;
                returnbool = true;
            }
        mainpanel.SetActive(true);
        SHOPPANEL.SetActive(false);
        diamondTxt.text =PlayerPrefs.GetInt("Totalcoins").ToString();
        changeTopImage(0);
    }
    
    public void BACKCOIN()
    {
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
            // The same saving rule as in BACKSHOP.
            if (watchvideobool)
            {
                PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt("Totalcoins") + 100);
                watchvideobool = false;
                returnbool = true;
            }
        diamondTxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        shopcointxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        COINPANEL.SetActive(false);
        // shopcoin records that the coin panel was opened from the shop, so the title and Escape
        // order return there.
        if (MainMenuScript.shopcoin)
        {
            assigningOrder(2, 0);
            changeTopImage(6);
            MainMenuScript.shopcoin = false;
          
        }
        else {
            assigningOrder(0, 0);
            changeTopImage(0);
        }
        
     }
    /// <summary>
    /// Waits 0.5 s, then loads the Selection scene asynchronously.
    /// </summary>
    IEnumerator RBSelection()
    {
        yield return new WaitForSeconds(0.5f);
        AsyncOperation async = SceneManager.LoadSceneAsync("Selection");
        yield return async;
    }
    /// <summary>
    /// Loads the Level scene asynchronously with no delay.
    /// </summary>
    IEnumerator GamePlay()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("Level");
        yield return async;
    }

    //settingpanel
    public void settings()
        {
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        assigningOrder(1, 0);
        settingpanel.SetActive(true);
        changeTopImage(1);
    }

        public void settingback()
        {
        assigningOrder(0, 0);
        mainpanel.SetActive(true);
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        changeTopImage(0);
        settingpanel.SetActive(false);
    }


    public void VOLUME()
        {
        assigningOrder(1, 1);
        changeTopImage(2);
        volumepanel.SetActive(true);
        settingpanel.SetActive(false);
        }

        /// <summary>
        /// When leaving the volume panel, the parrot sound follows the other-sound level and the
        /// main music restarts if the music level is above zero.
        /// </summary>
        public void volumeback()
        {
        assigningOrder(1, 0);
        changeTopImage(1);
        volumepanel.SetActive(false);
        settingpanel.SetActive(true);
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.parrot);
        }
        else
        {
            SoundMenager.Singlton.StopSound(SoundGame.parrot);
        }

        if (VolumeValueChange.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.main1);
        }
        }

        public void levelselection()
        {
            StartCoroutine(RBSelection());
        }

        //MORE
       public void moregamesP()
       {
        assigningOrder(0, 2);
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
            MOREGAMESPANEL.SetActive(true);
            mainpanel.SetActive(false);
            quitpanel.SetActive(false);
            changeTopImage(5);
       }

       public void Facebook()
       {
        Application.OpenURL("https://www.facebook.com/examplestudio/");    }

       public void YouTube()
       {
        Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID?sub_confirmation=1");    
        }

        public void Twitter()
        {
        Application.OpenURL("https://twitter.com/ExampleStudio");    
        }
 
        public void Rateus()
        {
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        SoundMenager.Singlton.StopSound(SoundGame.parrot);
        }
        StartCoroutine(ratuslink());
        }
    IEnumerator ratuslink()
    {
        yield return new WaitForSeconds(.5f);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.flyingbird.games.free");
    }
    public void moregamesYES()
    {
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        StartCoroutine(moregamelink());
    }
    IEnumerator moregamelink()
    {
        yield return new WaitForSeconds(.5f);
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID&hl=en");
    }

    public void moregamesNO()
    {
        assigningOrder(0, 0);
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        MOREGAMESPANEL.SetActive(false);
        quitpanel.SetActive(false);
        mainpanel.SetActive(true);
        changeTopImage(0);

    }
    /// <summary>
    /// Indices used in this class: 0 main, 1 settings, 2 volume, 5 more games, 6 shop, 8 coins, 9
    /// stickers, 10 quit. An index outside TopTextSprite throws. Both title tweens restart on each
    /// change.
    /// </summary>
    public void changeTopImage(int imageIndex)
    {
        topTextImage.sprite = TopTextSprite[imageIndex];
        topTextImage.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
        bgTextImg.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
    }
    
    public void privacypolicy()
    {
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        StartCoroutine(pplink());

    }

    IEnumerator pplink()
    {
        yield return new WaitForSeconds(.5f);
        Application.OpenURL("https://examplestudio.example");
    }



    /// <summary>
    /// Sends the game-over analytics event before quitting.
    /// </summary>
    public void quityes()
    {
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }        
        AnalyticsEvent.GameOver();
        Application.Quit();
    }
        /// <summary>
        /// Clears returnbool so a reward finished in the shop is saved once, by BACKSHOP or by the
        /// end of the count.
        /// </summary>
        public void SHOP()
        {
        assigningOrder(2, 0);
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        SoundMenager.Singlton.StopSound(SoundGame.parrot);
        }
        shopcointxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        SHOPPANEL.SetActive(true);
        returnbool = false;
        mainpanel.SetActive(false);
        changeTopImage(6);
    }

    //Quitpanel
    public void quitno()
        {
        assigningOrder(0, 0);
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        quitpanel.SetActive(false);
            changeTopImage(0);
            mainpanel.SetActive(true);

        }

    //Share screenShot
    /// Capture Full Screenshot

    public void shareScreenshot()
    {
        if (othersound.slidval > 0)
        {
        SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        // isProcessing keeps a second capture from starting until the first one has finished or
        // failed.
        if (!isProcessing)
        {
            StartCoroutine(captureScreenshot());
        }

    }

    /// <summary>
    /// Reads part of the screen into a texture, saves it as a timestamped PNG in persistent data,
    /// and outside the editor sends it with share text through an Android ACTION_SEND intent. Any
    /// exception shows a warning for 1.5 s.
    /// </summary>
    public IEnumerator captureScreenshot()
    {
        isProcessing = true;

        // ReadPixels must run after the frame has rendered, so the capture waits for the end of
        // the frame.
        yield return new WaitForEndOfFrame();


        try
        {

            // create a texture to pass to encoding
            Texture2D texture = new Texture2D(Screen.width * valueX / 10000, Screen.height * valueY / 10000, TextureFormat.RGB24, true);
            // The rectangle starts at startX and startY times the screen size and has the same
            // integer-divided size as the texture.
            texture.ReadPixels(new Rect(Screen.width * startX, Screen.height * startY, Screen.width * valueX / 10000, Screen.height * valueY / 10000), 0, 0);
            texture.Apply();

            // encode texture into PNG
            byte[] bytes = texture.EncodeToPNG();
            // The texture is freed once its PNG bytes exist.
            Destroy(texture);

            // save to a file
            string filePath = System.IO.Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
            // The name has one-second resolution, so a second capture within the same second
            // writes over the same file.
            System.IO.File.WriteAllBytes(filePath, bytes);

            //Diaplay Native Share Window
            if (!Application.isEditor)
            {

                // The intent carries the image as a file URI, with text and subject extras and the
                // image/png type.
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + filePath);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "I challenge you to come and beat my highscore in this\nFlying Bird Hoop \nhttps://play.google.com/store/apps/details?id=com.examplestudio.flyingbird.games.free");
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "can you do that?");
                intentObject.Call<AndroidJavaObject>("setType", "image/png");

                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

                // The share chooser is launched from the current Unity activity.
                currentActivity.Call("startActivity", intentObject);

            }


            isProcessing = false;

        }
        catch
        {

            // The warning hides after 1.5 s, and isProcessing is cleared so sharing can be tried
            // again.
            warningTxt.gameObject.SetActive(true);
            warningTxt.text = "Your device does not support this feature";
            Invoke("closeWarningTxt", 1.5f);
            isProcessing = false;
        }

    }

    void closeWarningTxt()
    {
        // Unity's null check also covers a destroyed object.
        if (warningTxt.gameObject != null)
        {
            warningTxt.gameObject.SetActive(false);
        }
    }

}
