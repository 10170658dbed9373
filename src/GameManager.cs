/*
 * Runs the in-level menus of a rope game scene: pause and a timed resume countdown, restart, next
 * level, return to menus, and a plus panel that grants 100 coins after an ad. Start unfreezes
 * time, copies the volume sliders into each sound source, logs the level start and sets up the
 * AdMob interstitial and banner. Most buttons follow one pattern: play a click if effects volume
 * is above zero, hide the top border objects, clear static fields on ropetouch and RingMover, then
 * load a scene asynchronously. Static flags shared with other scripts record which panel opened
 * the plus panel, so backFromPlus can return to it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using admob; 
using UnityEngine.Advertisements;

using System.Collections.Generic;
[System.Serializable]

public class GameManager : MonoBehaviour {


	/// <summary>
	/// Set in Start, not Awake, so after a scene reload it still refers to the previous scene's
	/// object until this Start runs.
	/// </summary>
	public static GameManager instance = null;

	/// <summary>
	/// Captured in Start so restartLevel and completecontinue reload this same scene.
	/// </summary>
	string sceneName;


    public static bool isnext;
	public static bool gamestarted;
	public static bool gamestartedonce;



	public GameObject pausepanel;
	public GameObject stikeimg, coinimg;
    public GameObject hand;
	public GameObject point;
	public GameObject completpanel;
	public GameObject pausecoinimg,pausestikeimg;
	public GameObject TIP1,TIP2,TIP3;
	/// <summary>
	/// Coins still to animate after an ad; get100coins sets it to 100 and each getcoinsafterAd step
	/// takes 10.
	/// </summary>
	int temp;

	/// <summary>
	/// Chooses coins (endless) or sticks for the counters in Start, pause and GAMEPLAYPLUS, and
	/// gates the doublecoin payout in Restart and home.
	/// </summary>
	public static bool isendless;

	public GameObject coinPlusPanel, StickPlusPanel,coinplusbtn;

	int levelno;
	/// <summary>
	/// Set only in completecontinue from the new level number; levels outside 1 to 10 keep the
	/// previous value.
	/// </summary>
	public static int difficultyLevel;
	/// <summary>
	/// Coins counted so far in the reward animation, shown added to the tempcoin snapshot.
	/// </summary>
	int getcoins;
	public Text pausecointxt;
    public Text pausesticktxt;
    public Text cointxt, sticktxt;
	public GameObject [] topborder;
	public Sprite [] TopTextSprite;
	/// <summary>
	/// Static, so the 1, 2, 3 tip rotation in pause carries over between scene loads.
	/// </summary>
	static int tipCount =0;

	public static bool forpause;

	public static bool forfail;

	public static bool forcomplete;

	public static bool forcheck;
	public static bool forspecialoffer;

	/// <summary>
	/// Set once an ad finishes. Together with returnbool it makes sure each ad credits Totalcoins
	/// with 100 exactly once, either in backFromPlus or at the end of getcoinsafterAd, whichever
	/// runs first.
	/// </summary>
	public static bool watchvideobool;

	public static bool returnbool;

	public Image topTextImage;
	/// <summary>
	/// Blocks a second ad request until the reward animation ends, the ad fails, or DeActiveImage
	/// times out.
	/// </summary>
	private bool isbtnpressedG = false;
    public GameObject dummyimage,bgTextImg,NetText,Adtext;
	/// <summary>
	/// imageIndex must fall inside TopTextSprite; this class passes 1 (pause), 2, 3, 5 and 6.
	/// Restarting both tweens replays the banner's entry animation on each change.
	/// </summary>
	public void changeTopImage(int imageIndex)
	{
		topTextImage.sprite = TopTextSprite [imageIndex];
		topTextImage.GetComponent<DG.Tweening.DOTweenAnimation> ().DORestart (false);
		bgTextImg.GetComponent<DG.Tweening.DOTweenAnimation> ().DORestart (false);
	}

	void Start () 
	{
		instance = this;

		watchvideobool = false;

			// The scene can be loaded from the pause panel, where timeScale is 0.
			Time.timeScale=1;

		// Effect sources take othersound.slidval; only the music source main1 takes
		// VolumeValueChange.slidval.
		SoundMenager.Singlton.coin.volume=othersound.slidval;
		SoundMenager.Singlton.buttonclick.volume=othersound.slidval;
		SoundMenager.Singlton.eagle.volume=othersound.slidval;
		SoundMenager.Singlton.hummingbird.volume=othersound.slidval;
		SoundMenager.Singlton.sparrow.volume=othersound.slidval;
		SoundMenager.Singlton.parrot.volume=othersound.slidval;
		SoundMenager.Singlton.chest.volume=othersound.slidval;
		SoundMenager.Singlton.gameover.volume=othersound.slidval;
		SoundMenager.Singlton.complete.volume=othersound.slidval;
		SoundMenager.Singlton.endingstory.volume=othersound.slidval;
		SoundMenager.Singlton.boost.volume=othersound.slidval;
		SoundMenager.Singlton.ropecollision.volume=othersound.slidval;

		SoundMenager.Singlton.main1.volume=VolumeValueChange.slidval;

		SoundMenager.Singlton.coincollection.volume=othersound.slidval;
		SoundMenager.Singlton.newcollision.volume=othersound.slidval;

        hand.SetActive(true);
		point.SetActive(true);
		coinplusbtn.SetActive (false);
		if (PlayerPrefs.GetInt ("levelno") == 1) {
			hand.SetActive (true);
			point.SetActive (true);
		}

		foreach(GameObject top in topborder)
		{
			top.SetActive(false);
		}

		SoundMenager.Singlton.StopSound(SoundGame.startingstory);
		gamestarted=false;

		sceneName=SceneManager.GetActiveScene().name;

		// In endless mode both images keep whatever state the scene set.
		if(!isendless)
		{
			coinimg.SetActive(false);
			stikeimg.SetActive(true);
		}
		

		// Reads 0 if the key was never saved; completecontinue increments and stores it.
		levelno=PlayerPrefs.GetInt ("levelno");

        AnalyticsEvent.LevelStart(levelno);

        Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/0000000001");

          Admob.Instance().loadInterstitial();

        // Any "MP" banner is removed. The "GP" banner is shown unless RemoveAllAds is 1, and home
        // or homePause remove it later.
        Admob.Instance().removeBanner("MP");
        if (PlayerPrefs.GetInt("RemoveAllAds") != 1)
        {
            Admob.Instance().removeBanner("MP");
            Admob.Instance().showBannerRelative(new admob.AdSize(350, 60), admob.AdPosition.BOTTOM_CENTER, 0, "GP");
        }

    }

	/// <summary>
	/// Restarts the current level. Statics are cleared both before and after StartCoroutine, while
	/// the scene itself loads asynchronously.
	/// </summary>
	public void Restart()
	{
		if (othersound.slidval > 0f) {
			SoundMenager.Singlton.PlaySound(SoundGame.Button);
		}
		foreach (GameObject top in topborder) {
			top.SetActive (false);
		}

		ropetouch.nofailwhenboost = false;
		ropetouch.adbool = true;

		Levelselection.count=2;
		
		ropetouch.isfail=false;
		ropetouch.iscomplete=false;
		StartCoroutine(restartLevel());
		  ropetouch.isfail=false;
			ropetouch.iscomplete=false;

		// In endless mode a pending double-coin bonus adds the saved levelDiamonds to Totalcoins
		// once, then clears the flag.
		if(ropetouch.doublecoinbool && isendless)
		{
			PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt ("Totalcoins")+PlayerPrefs.GetInt("levelDiamonds"));
			ropetouch.doublecoinbool = false;
		}
	
	}


    /// <summary>
    /// Tries each source in order. With no network it shows the network message. Otherwise it uses
    /// a ready Unity Ads video, then a ready AdMob interstitial, and if neither is ready it shows
    /// the ad message. A press while a request is busy also shows the ad message.
    /// </summary>
    public void get100coins()
    {


        if (!isbtnpressedG)
        {
            isbtnpressedG = true;
            // Snapshot of the saved coins, used as the base for the animated counter.
            tempcoin = PlayerPrefs.GetInt("Totalcoins");
            temp = 100;
            getcoins = 0;
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {

                dummyimage.SetActive(true);
                NetText.SetActive(true);
                Adtext.SetActive(false);
                StartCoroutine(DeActiveImage());
            }
            else if (Advertisement.IsReady())
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(options);
                AnalyticsEvent.AdStart(true);

            }
            else if (Admob.Instance().isInterstitialReady())
            {

                // Cleared so interstitialHandler grants the reward for this showing.
                isrewardedplayingG = false;
                Admob.Instance().showInterstitial();
                // The handler is added on every press that reaches this branch and removed when
                // the ad closes.
                Admob.Instance().interstitialEventHandler += interstitialHandler;

            }
            else
            {
                dummyimage.SetActive(true);
                NetText.SetActive(false);
                Adtext.SetActive(true);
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

    public GameObject coinmoveimg;
    int tempcoin;
    /// <summary>
    /// Re-invokes itself every 0.2 s while temp is above zero. Starting at 100, ten steps show
    /// tempcoin+10 up to tempcoin+100, and the eleventh call finishes. Invoke runs on scaled time,
    /// so GAMEPLAYPLUS sets timeScale to 1 first.
    /// </summary>
    public void getcoinsafterAd()
    {

        if (temp > 0)
        {
            temp -= 10;
            getcoins += 10;
            cointxt.text = (tempcoin + getcoins).ToString();
            coinmoveimg.SetActive(true);
            coinmoveimg.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart(false);
            Invoke("getcoinsafterAd", .2f);
        }
        else
        {
            coinmoveimg.SetActive(false);
            isbtnpressedG = false;

            // returnbool is true when backFromPlus has already credited this ad.
            if (!returnbool)
            {
                PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt("Totalcoins") + 100);
                watchvideobool = false;
            }


        }
    }

    /// <summary>
    /// Finished and Skipped both grant the reward; Failed only unlocks the button.
    /// </summary>
    private void HandleShowResult(ShowResult result)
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
                isbtnpressedG = false;
                break;
        }
    }

    bool isrewardedplayingG = false;
    /// <summary>
    /// On close it unsubscribes, grants the reward once per showing and preloads the next
    /// interstitial. A failed load only unlocks the button.
    /// </summary>
    private void interstitialHandler(string eventName, string message)
    {

        if (eventName == AdmobEvent.onAdClosed)
        {
            Admob.Instance().interstitialEventHandler -= interstitialHandler;
            if (!isrewardedplayingG)
            {
                getcoinsafterAd();
                watchvideobool = true;
                isrewardedplayingG = true;
            }
            Admob.Instance().loadInterstitial();
        }
        else if (eventName == AdmobEvent.onAdFailedToLoad)
        {
            isbtnpressedG = false;
        }
    }

   
    /// <summary>
    /// Uses realtime so the message still hides while the game is paused at timeScale 0.
    /// </summary>
    IEnumerator DeActiveImage()
    {
        yield return new WaitForSecondsRealtime(2f);
        isbtnpressedG = false;
        dummyimage.SetActive(false);
    }

    /// <summary>
    /// Advances to the next level number and saves it, swaps banner "GP" for "GP1", restarts music
    /// and reloads the current scene.
    /// </summary>
    public void completecontinue()
	{
		
	
		levelno++;

		
		ropetouch.nofailwhenboost = false;

        if (PlayerPrefs.GetInt("RemoveAllAds") != 1)
        {
            Admob.Instance().removeBanner("GP");
            Admob.Instance().showBannerRelative(new admob.AdSize(350, 60), admob.AdPosition.BOTTOM_CENTER, 0, "GP1");
        }
        
        ropetouch.adbool = true;

		if(othersound.slidval>0f)
		{
			SoundMenager.Singlton.PlaySound (SoundGame.Button);
		}
        if (VolumeValueChange.slidval > 0f)
        {
            BGMusicScript.Instance.play();
        }


        // For example, levelno 5 gives difficulty 1 and levelno 8 gives 2.
        if (levelno == 1 || levelno == 2 || levelno == 3)
        {
            difficultyLevel = 0;
        }
        if (levelno == 4 || levelno == 5 || levelno == 6)
        {

            difficultyLevel = 1;
        }
        if (levelno == 7 || levelno == 8 || levelno == 9 || levelno == 10)
        {
            difficultyLevel = 2;
        }


        PlayerPrefs.SetInt ("levelno", levelno);
		StartCoroutine(restartLevel());

		 ropetouch.iscomplete=false;

		
		
	}


/// <summary>
/// Starting resetvalues first clears the statics before the load begins; the new scene also starts
/// unpaused and not yet started.
/// </summary>
IEnumerator restartLevel()
	{

		StartCoroutine(resetvalues());

		AsyncOperation asyn=SceneManager.LoadSceneAsync(sceneName);
		Time.timeScale = 1;
		gamestarted=false;
		yield return asyn;



	}

	/// <summary>
	/// Everything before the yield runs at once when the coroutine is started.
	/// </summary>
	IEnumerator resetvalues()
	{
		ropetouch.health = 0;
		RingMover.score=0;
		gamestartedonce	=false;

		ropetouch.levelDiamonds = 0;
		ropetouch.tempdiamond=0;

		yield return new WaitForSeconds (0f);

	}



	/// <summary>
	/// Freezes the game at timeScale 0, shows the saved coin or stick total, and rotates which of
	/// three tips is visible.
	/// </summary>
	public void pause()
	{
		coinplusbtn.SetActive (true);

		forpause = true;
		forcomplete = false;
		forfail = false;
		// tipCount cycles 1, 2, 3 across pauses to rotate the tips. It is static, so the cycle
		// carries over between scene loads.
		tipCount++;
		foreach(GameObject top in topborder)
		{
			top.SetActive(true);
		}

		// Index 1 is also what backFromPlus restores when returning to the pause panel.
		changeTopImage (1);


        StopCoroutine(RingMover.rm.afterfivesecH());
        StopCoroutine(RingMover.rm.afterfivesecp());
        StopCoroutine(RingMover.rm.afterfivesecE());
        StopCoroutine(RingMover.rm.afterfivesecpS());


        if (othersound.slidval > 0f) 
		{
			SoundMenager.Singlton.PlaySound (SoundGame.Button);
		}
		if(isendless)
		{
			pausecoinimg.SetActive (true);
			pausecointxt.text = PlayerPrefs.GetInt ("Totalcoins").ToString ();
		} 
		else if(!isendless)
		{ 
			pausestikeimg.SetActive (true);
			pausesticktxt.text = PlayerPrefs.GetInt ("TotalSticks").ToString ();
		}

		pausepanel.SetActive(true);
		
		Time.timeScale=0;

		// tipCount trace: first pause gives 1 (TIP1), second 2, third 3 and resets to 0, so the
		// fourth shows TIP1 again.
		if (tipCount == 1) 
		{
			TIP1.SetActive (true);
			TIP2.SetActive (false);
			TIP3.SetActive (false);
		} 
		else if (tipCount == 2) 
		{
			TIP2.SetActive (true);
			TIP1.SetActive (false);
			TIP3.SetActive (false);
		} 
		else if (tipCount == 3) 
		{
			TIP3.SetActive (true);
			TIP1.SetActive (false);
			TIP2.SetActive (false);
			tipCount = 0;
		}
		

	}

	/// <summary>
	/// Sets isnext, clears score and diamonds, and loads the Selection scene.
	/// </summary>
	public void next()
	{
		if (othersound.slidval > 0f) 
		{
			SoundMenager.Singlton.PlaySound (SoundGame.Button);
		}
		foreach(GameObject top in topborder)
		{
			top.SetActive(false);
		}

		ropetouch.nofailwhenboost = false;

		 ropetouch.iscomplete=false;


		isnext=true;

		RingMover.score = 0;
		ropetouch.levelDiamonds = 0;
		StartCoroutine(gotoSelection());
		Time.timeScale=1;
		
	
	}

	IEnumerator gotoSelection()
	{
		


		AsyncOperation async=SceneManager.LoadSceneAsync("Selection");
		
		yield return async;
	}



	/// <summary>
	/// Returns to MainMenu from the end screens, paying any endless double-coin bonus as Restart
	/// does.
	/// </summary>
	public void home()
	{

		SoundMenager.Singlton.StopSound(SoundGame.endingstory);

		gamestarted= false;
		
		ropetouch.isfail = false;
		ropetouch.iscomplete=false;

		ropetouch.levelDiamonds = 0;
		RingMover.score = 0;
		Time.timeScale = 1;
		StartCoroutine(gobacktoMain());

		if (othersound.slidval > 0f) 
		{
			SoundMenager.Singlton.PlaySound (SoundGame.Button);
		}
		foreach(GameObject top in topborder)
		{
			top.SetActive(false);
		}


        if (PlayerPrefs.GetInt("RemoveAllAds") != 1)
        {
            Admob.Instance().removeBanner("GP");
            Admob.Instance().removeBanner("GP1");
        }
        

		if(ropetouch.doublecoinbool && isendless)
		{
			PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt ("Totalcoins")+PlayerPrefs.GetInt("levelDiamonds"));
			ropetouch.doublecoinbool = false;
		}

		

		
	}

		/// <summary>
		/// Pause-menu variant of home: it logs a LevelQuit event and pays no double-coin bonus.
		/// </summary>
		public void homePause()
	{
		if (othersound.slidval > 0f) 
		{
			SoundMenager.Singlton.PlaySound (SoundGame.Button);
		}

		foreach(GameObject top in topborder)
		{
			top.SetActive(false);
		}

		SoundMenager.Singlton.StopSound(SoundGame.endingstory);
		
		Time.timeScale = 1;
		
		gamestarted= false;
		ropetouch.isfail = false;
		ropetouch.iscomplete=false;

		ropetouch.levelDiamonds = 0;
		RingMover.score = 0;

		StartCoroutine(gobacktoMain());

		AnalyticsEvent.LevelQuit(levelno);
        if (PlayerPrefs.GetInt("RemoveAllAds") != 1)
        {
            Admob.Instance().removeBanner("GP");
            Admob.Instance().removeBanner("GP1");
        }
		
	}
	


	/// <summary>
	/// Unfreezes time but holds the rope until the 3, 2, 1 countdown ends.
	/// </summary>
	public void resume()
	{
		if (othersound.slidval > 0f) 
		{
			SoundMenager.Singlton.PlaySound (SoundGame.Button);
		}
		foreach(GameObject top in topborder)
		{
			top.SetActive(false);
		}
		Time.timeScale = 1;
		pausepanel.SetActive(false);

		ropetouch.shouldRopeMove=false;

		coinplusbtn.SetActive (false);

		StartCoroutine(counting());

		three.SetActive (true);
		
	
		
	}

	public GameObject one, two, three;
	/// <summary>
	/// Scaled waits, which run because resume set timeScale to 1; the steps total 0.9 + 0.6 + 0.3 +
	/// 0.2 = 2.0 s before the rope can move.
	/// </summary>
	IEnumerator counting()
	{
		yield return new WaitForSeconds (0.9f);

		three.SetActive (false);
		two.SetActive (true);

		yield return new WaitForSeconds (0.6f);
		two.SetActive (false);
		one.SetActive (true);

		yield return new WaitForSeconds (0.3f);
		one.SetActive (false);

		StartCoroutine(countdown());
	}

	IEnumerator countdown()
	{
		yield return new WaitForSeconds (0.2f);

		ropetouch.shouldRopeMove=true;

		ropetouch.isfail=false;
	}
	


	IEnumerator gobacktoMain()
	{
		AsyncOperation async=SceneManager.LoadSceneAsync("MainMenu");

		
		
		yield return async;
	}

	/// <summary>
	/// Opens the coin panel in endless mode or the stick panel otherwise. Time resumes so the
	/// reward animation can step, and returnbool is reset for a new ad.
	/// </summary>
	public void GAMEPLAYPLUS()
	{
		Time.timeScale=1;
		returnbool = false;
		if (othersound.slidval > 0f) 
		{
			SoundMenager.Singlton.PlaySound (SoundGame.Button);
		}

		if(isendless)
		{
			coinPlusPanel.SetActive(true);
			foreach(GameObject top in topborder)
			{
				top.SetActive(true);
			}

			changeTopImage (5);
			cointxt.text = PlayerPrefs.GetInt ("Totalcoins").ToString ();
			ropetouch.instance.abovecointext.text=PlayerPrefs.GetInt("Totalcoins").ToString();
		}

		else
		{
			StickPlusPanel.SetActive(true);
			foreach(GameObject top in topborder)
			{
				top.SetActive(true);
			}

			changeTopImage (6);
			// When no remaining sticks are saved, both labels show the literal "200".
			if(PlayerPrefs.GetInt("Remainningstikes")>0)
			{
				sticktxt.text =PlayerPrefs.GetInt ("TotalSticks").ToString ();
				ropetouch.instance.abovestickestxt.text = PlayerPrefs.GetInt("Remainningstikes").ToString();	
			}
			else
			{
				sticktxt.text = "200";
				ropetouch.instance.abovestickestxt.text = "200";
			}
			
		}
	}

	/// <summary>
	/// Restores the screen that opened the plus panel, checking pause, then fail, then complete. It
	/// then pays a finished ad's coins if getcoinsafterAd has not yet done so, and refreshes every
	/// counter from PlayerPrefs.
	/// </summary>
	public void backFromPlus()
	{

		if(forpause)
		{
			Time.timeScale=0;
			changeTopImage(1);
			forfail = false;
			forcomplete = false;
        }
		else if(forfail)
		{
			foreach(GameObject top in topborder)
			{
				top.SetActive(true);
			}
			// The fail screen shows every top border except the first.
			topborder[0].SetActive(false);
			Time.timeScale=1;
			changeTopImage(3);
			forpause = false;
			forcomplete = false;
        }
		else if(forcomplete)
		{
			Time.timeScale=1;
			changeTopImage(2);
			forpause = false;
			forfail = false;
        }

		if(watchvideobool)
		{
			PlayerPrefs.SetInt("Totalcoins",PlayerPrefs.GetInt("Totalcoins")+100);
			watchvideobool = false;
			returnbool = true;
		}




		ropetouch.instance.abovecompremstickstxt.text=PlayerPrefs.GetInt("TotalSticks").ToString();
		ropetouch.instance.abovestickestxt.text=PlayerPrefs.GetInt("TotalSticks").ToString();
		ropetouch.instance.abovecointext.text=PlayerPrefs.GetInt("Totalcoins").ToString();

		sticktxt.text=PlayerPrefs.GetInt("TotalSticks").ToString();
		pausesticktxt.text=PlayerPrefs.GetInt("TotalSticks").ToString();
		pausecointxt.text=PlayerPrefs.GetInt("Totalcoins").ToString();
		StickPlusPanel.SetActive(false);
		coinPlusPanel.SetActive(false);
	}
}
