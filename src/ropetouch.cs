/*
 * Runs a level or an endless run from the rope's side. OnTriggerEnter sorts each collision by tag
 * into hoop or spike hits, pickups, level 1 tutorial prompts and the finish trigger. A hit with
 * health left costs one point and goes through reload and resumeAfterHit, which put the rope back
 * at its start and move it again after a countdown. A hit at zero health runs fail and opens the
 * fail panel, except on level 1 or during a boost. Reaching the finish starts a chain of timed
 * Invoke calls and coroutines that saves progress to PlayerPrefs, counts rewards up on screen and
 * opens the gift, reward, rate, shop, complete or ending panels by level number; after a fail,
 * respawn and doubleyourcoins show a Unity Ads or AdMob ad whose callbacks restart the run or
 * count coins up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Analytics;
using admob;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Start publishes this object through the static instance field. Health, fail, complete, boost and
/// movement state are public statics, so other scripts can read or change them, and they keep their
/// values across scene loads unless Start or another script resets them.
/// </summary>
public class ropetouch : MonoBehaviour
{

    /// <summary>
    /// One Animation per bird choice. BoostUP speeds up only the one whose index matches birdindex,
    /// and sppedNormal puts all four back to speed 1.
    /// </summary>
    public Animation birdanim;
    public Animation birdanim1;
    public Animation birdanim2;
    public Animation birdanim3;
    /// <summary>
    /// Holds the RePositionRope component that each pickup collision reports to through diamondAdd,
    /// spikeAdd, PowerAdd or HealthAdd.
    /// </summary>
    public GameObject ReposCube;
    public GameObject slideranim;
    public GameObject failpanel;
    public GameObject mainrope;
    public GameObject mainboost;
    public GameObject completepanel;
    public GameObject endingpanel;
    public GameObject continuebtn;
    public GameObject faillevelDaimondimg;
    public GameObject FailTotalDiamondimg;
    public GameObject faillevelstike;
    public GameObject failremaininsticks;
    public GameObject totalfailstickimg;
    public GameObject Diamondrewardpanel;
    public GameObject abovecoinimg;
    public GameObject abovestikeimg;
    public GameObject respawnbtn;
    public GameObject doublecoinbtn;
    public Text leveldiamonds;
    public Text HealthText;
    public Text failLevelDiamond;
    public Text failTotalDiamond;
    public Text TotalStickstext;
    public Text RemSticktext;
    public Text failremaingsticktext;
    public Text abovecompremstickstxt;
    public Text abovecointext;
    public Text abovestickestxt;
    public GameObject dangerExplodeParticleS;
    public GameObject DiamondParticleS;
    public GameObject BirdParticleS;
    public GameObject BoostParticleS;
    public GameObject HeatlhParticleS;
    public GameObject boostplaying;
    public GameObject completeparticleS;
    public GameObject snowParticles;
    public GameObject textpanel;
    /// <summary>
    /// Set by fail and cleared by reload and countdown. While it is true, further hits cannot start
    /// a second fail, hoops are not tinted and the boost effect is not shown.
    /// </summary>
    public static bool isfail=false;
    /// <summary>
    /// Set only by the finish trigger in this class. Once it is true, hoop hits no longer tint the
    /// hoop and BoostUP no longer shows the boost effect.
    /// </summary>
    public static bool iscomplete = false; 
    /// <summary>
    /// Reloaded from the "Totalcoins" pref in every Start. In endless mode diamondCountText raises
    /// it one coin at a time during the fail count-up.
    /// </summary>
    public static int totalDiamonds = 0;
    /// <summary>
    /// Counts every diamond, coin or stick picked up in this run. Start only displays it and does
    /// not reset it, so its starting value is whatever it held before the scene loaded.
    /// </summary>
    public static int levelDiamonds = 0;
    /// <summary>
    /// Extra hits the player can take. A hit at 0 fails the run (except on level 1 or during a
    /// boost); a hit above 0 costs one point. HealthIncrease pickups raise it with no upper bound.
    /// </summary>
    public static int health = 0;
    /// <summary>
    /// Copy of the "levelno" pref. Start uses it to pick the finish text, and hereComplete compares
    /// it with the "Unlock" pref to detect a first clear.
    /// </summary>
    public static int levelno;
    public static int tempdiamond;
    GameObject props;
    public static ropetouch instance = null;
    public Slider boostSlider;
    public GameObject boostBtn;
    public int boostval = 0;
    public int birdindex;
    public GameObject[] birds;
    public GameObject[] endingstorybirds;
    public GameObject failDangerPanel;
    public GameObject[] rings;
    public GameObject[] finishtext;
    public GameObject RING;
    public GameObject MR;
    public GameObject cube1;
    public GameObject cube2;
    public GameObject handmovleft;
    public GameObject handmoveright;
    public GameObject cherrycube;
    public GameObject stickcube;
    public GameObject healthcube;
    public GameObject spikecube;
    public GameObject spike;
    public GameObject touchtutorial;
    public GameObject touchtutorial1;
    public GameObject goimg;
    public GameObject GOTOSHOPPANEL;
    public GameObject Rateuspanel;
    public GameObject boostcube;
    public GameObject coinpanelbtn;
    /// <summary>
    /// Static gift counter. hereComplete adds 3 to it on each first clear of a level and mirrors it
    /// to the "gifteddiamond" pref.
    /// </summary>
    static int daimondgift=0;
    /// <summary>
    /// Sticks collected in the level just finished. hereComplete copies it from levelDiamonds, and
    /// diamondCountText only shows TotalSticks when it is above 0.
    /// </summary>
    int levelstickes = 0;
    /// <summary>
    /// Sticks still needed outside endless mode. It starts at 200 unless a stored value is loaded,
    /// and each completion subtracts that level's collection.
    /// </summary>
    int Remainningstikes = 0;
    int doublecoins = 0;
    public Text levelstickestext;
    public Text giftdiamondtext;
    public Text compRewardDiamond;
    public Text tutorialtxt;
    public Material coinParticleMaT;
    public Material branchParticleMat;
    /// <summary>
    /// Makes the AdMob close handler grant the coin doubling only once per shown ad.
    /// </summary>
    bool tutorialcheck = false;
    bool isrewardedplayingR;
    /// <summary>
    /// Blocks repeat presses of the double-coins button until the ad flow ends, the ad fails, or
    /// DeActiveImage clears it 2 s after a message.
    /// </summary>
    bool isbtnpresedR;


    /// <summary>
    /// False pauses the rope. The countdowns, the tutorial tap handlers and level 1 boosts set it
    /// back to true.
    /// </summary>
    public static bool shouldRopeMove;
    public static bool nofail;
    public static bool show;
    public static bool nocompltext;
    /// <summary>
    /// True for the 5 s of a boost. During that time hoop and spike hits neither cost health nor
    /// fail the run.
    /// </summary>
    public static bool nofailwhenboost;
    /// <summary>
    /// Loaded from the "ringIndex" pref. It selects which entry of rings is shown again after a hit
    /// or a respawn.
    /// </summary>
    int ringindex;
    /// <summary>
    /// Spawn position captured in Start. reload and countdown move the rope back here.
    /// </summary>
    Vector3 originalpos;

    public GameObject[] texture;
    public GameObject[] AllNestLoop;
    public GameObject[] AllNestLoopAnim2;
    public GameObject three;
    public GameObject two;
    public GameObject one;
    public GameObject stickmoveimg;
    public GameObject healthmoveimg;
    public GameObject tutorialspikeparticle;
    public GameObject GIFTEDCOINS;
    public GameObject healthimganim;
    public GameObject touchbtn;
    public GameObject colorpanel;
    public GameObject pausebtn;
    public GameObject sliderS;
    public GameObject healthimg;
    public GameObject NetText;
    public GameObject Adtext;
    /// <summary>
    /// Set by the level 1 boost and health tutorial triggers. While it is true, reload skips its
    /// countdown and resumeAfterHit leaves the rope stopped; ropestart and a level 1 BoostUP clear
    /// it.
    /// </summary>
    bool stoprope=false;
    public Image openeye;
    public GameObject mouthopen;
    public GameObject mouthclose;
    /// <summary>
    /// Seconds since Start, counted by endlessTimeRoutine and sent with the LevelComplete analytics
    /// event.
    /// </summary>
    int endLessTime = 0;
    public GameObject dummyimage;
    public GameObject movingcoin;
    public GameObject nextbtn;
    public GameObject homebtn;
    public GameObject coinmoveimg;
    public GameObject fillimg1;
    public GameObject fillimg2;
    public GameObject fillimg3;
    public GameObject okbtnreward;
    public GameObject compPbtn;
    public GameManager gmobj;
    /// <summary>
    /// Start sets it to true. getcoinsafterAd clears it when doubling ends, which limits coin
    /// doubling to once per scene load, and parrotmovement then hides the double button in endless
    /// mode.
    /// </summary>
    public static bool adbool = false;
    public static bool boosteffectbool = false;
    /// <summary>
    /// True while getcoinsafterAd is still counting coins.
    /// </summary>
    public static bool doublecoinbool = false;
    /// <summary>
    /// Snapshot of levelDiamonds at each pass of diamondCountText, used for the final total shown
    /// in its else branch.
    /// </summary>
    int templeveldiamond;
    int temptotaldiamomds;
    /// <summary>
    /// Coins already added by the doubling count-up, shown on top of the stored Totalcoins.
    /// </summary>
    int getcoins;
    /// <summary>
    /// Coins still to add during doubling, loaded from the "levelDiamonds" pref that fail writes in
    /// endless mode.
    /// </summary>
    int tempcoins = 0;
    Transform check;
    /// <summary>
    /// The hoop hit last: the grandparent of the rope trigger that was touched. It is tinted red on
    /// a hit and white again by stopanim.
    /// </summary>
    public Transform test;
    /// <summary>
    /// Progress of the gift count-up in diamondgiftanim, from 0 to 3.
    /// </summary>
    int dmndGiftTemp;
    /// <summary>
    /// Sticks still to animate in compStikeAnim, set from the level's collection on a first clear.
    /// </summary>
    int tempcomstikes;
    int DOrignal;
    /// <summary>
    /// Sticks already animated. compStikeAnim shows it on top of the stored "animstikes" pref.
    /// </summary>
    int tempstikevalue;
    /// <summary>
    /// Counts ready AdMob respawn presses. An ad is shown only on even counts.
    /// </summary>
    int Admobcount;
    public Image img;
    public GameObject EndingStoryPanel;
    public GameObject LeftEndEagleWing;
    public GameObject RightEndEagleWing;
    public GameObject birdstick;
    public Image endingstoryParticle;
    public static bool rightMove;
    public static bool LeftMove;
    bool once;

    public GameObject[] AllEndingPanelTxt;
    private GoogleMobileAds.Api.InterstitialAd rewardedAd;
    /// <summary>
    /// Interstitial from the Google Mobile Ads API, loaded in Start. daiReward shows it on levels
    /// 3, 5, 7 and 9 and loads the next one.
    /// </summary>
    private GoogleMobileAds.Api.InterstitialAd levelAd;
    /// <summary>
    /// Counts up to 30 and resets, so endlessTimeRoutine sends its analytics event once every 30
    /// passes.
    /// </summary>
    int timeLimit = 0;


    /// <summary>
    /// Resets per-scene state, picks the level background and tutorial objects, loads the stick and
    /// coin counts from PlayerPrefs and starts the timers and ad loads. It has to run before any
    /// collision, because reload and countdown rely on originalpos.
    /// </summary>
    void Start()
    {
        //Initialize

        once = true;
        // Other scripts that use ropetouch.instance reach this object only after Start has run.
        instance = this;
        Admobcount = 0;
        tempcoins = 0;
        adbool = true;
        // Taken before the rope moves, so it is the spawn point that every reset returns to.
        originalpos = transform.position;
        tutorialcheck = false;
        textpanel.SetActive(false);
        tutorialtxt.text = string.Empty;
        snowParticles.SetActive(false);
        shouldRopeMove = false;
        boosteffectbool = false;
        nofailwhenboost = false;
        StopCoroutine(countingGO());
        // In endless mode the first background is shown. The level checks below run in every mode,
        // so a stored "levelno" from 1 to 10 still chooses the background afterwards.
        if (GameManager.isendless)
        {
            foreach (GameObject item in texture)
            {
                item.SetActive(false);
            }
            texture[0].SetActive(true);
        }

        // Levels share backgrounds in a cycle of five: level n shows texture[(n - 1) % 5]. For
        // example, level 8 shows texture[2] and level 10 shows texture[4].
        if (PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 6)
        {
            foreach (GameObject item in texture)
            {
                item.SetActive(false);
            }
            texture[0].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelno") == 2 || PlayerPrefs.GetInt("levelno") == 7)
        {
            foreach (GameObject item in texture)
            {
                item.SetActive(false);
            }
            texture[1].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelno") == 3 || PlayerPrefs.GetInt("levelno") == 8)
        {
            foreach (GameObject item in texture)
            {
                item.SetActive(false);
            }
            texture[2].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelno") == 4 || PlayerPrefs.GetInt("levelno") == 9)
        {
            foreach (GameObject item in texture)
            {
                item.SetActive(false);
            }
            texture[3].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelno") == 5 || PlayerPrefs.GetInt("levelno") == 10)
        {
            foreach (GameObject item in texture)
            {
                item.SetActive(false);
            }
            texture[4].SetActive(true);
        }

        // Level 1 turns on the tutorial trigger cubes that OnTriggerEnter answers with prompts.
        // The health of 2 set here does not last, because the check below runs next.
        if (PlayerPrefs.GetInt("levelno") == 1)
        {
            cube1.SetActive(true);
            cube2.SetActive(true);
            cherrycube.SetActive(true);
            stickcube.SetActive(true);
            healthcube.SetActive(true);
            spikecube.SetActive(true);
            spike.SetActive(true);
            boostcube.SetActive(true);
            health = 2;
            HealthText.text = health.ToString();
            AnalyticsEvent.TutorialStart();
        }
        // Levels 1 to 5, level 1 included, start with health 1. Above level 5, health keeps the
        // static value it already held.
        if (PlayerPrefs.GetInt("levelno") <= 5)
        {
            health = 1;
            HealthText.text = health.ToString();
        }
        // The flag is set on a first clear, so the stored gift count is restored only after a
        // level has been cleared.
        if (PlayerPrefs.GetInt("notchangegfteddiamondval") == 1)
        {
            daimondgift = PlayerPrefs.GetInt("gifteddiamond");
        }
        // Endless runs pick up coins and levels pick up sticks, so the pickup particle material
        // changes to match.
        if (GameManager.isendless)
        {
            DiamondParticleS.GetComponent<ParticleSystemRenderer>().material = coinParticleMaT;
        }
        else
        {
            DiamondParticleS.GetComponent<ParticleSystemRenderer>().material = branchParticleMat;
        }

        // The boost tween stays paused until BoostUP plays it.
        mainboost.GetComponent<DOTweenAnimation>().DOPause();
        HealthText.text = health.ToString();
        boostBtn.SetActive(false);
        boostSlider.value = 0;

        if (GameManager.gamestartedonce == false)
        {
            totalDiamonds = PlayerPrefs.GetInt("Totalcoins");
            GameManager.gamestartedonce = true;
        }
        leveldiamonds.text = levelDiamonds.ToString();
        // The total is read again here, so the check above does not change what totalDiamonds
        // holds after Start.
        totalDiamonds = PlayerPrefs.GetInt("Totalcoins");

        // Outside endless mode, the stored remaining-stick count is used once "ForStickes" (set by
        // any completion) or "fostickpanel" is 1; otherwise it starts at 200. Remainningstikes is
        // still 0 on a new component, so its test passes. In endless mode it stays 0.
        if (PlayerPrefs.GetInt("ForStickes") == 1 && Remainningstikes >= 0 && GameManager.isendless == false)
        {
            Remainningstikes = PlayerPrefs.GetInt("Remainningstikes");
        }
        else if (PlayerPrefs.GetInt("fostickpanel") == 1 && GameManager.isendless == false)
        {
            Remainningstikes = PlayerPrefs.GetInt("Remainningstikes");
        }
        else if (PlayerPrefs.GetInt("fostickpanel") != 1 && GameManager.isendless == false)
        {
            Remainningstikes = 200;
        }

        birdindex = PlayerPrefs.GetInt("birdIndex");
        ringindex = PlayerPrefs.GetInt("ringIndex");

        levelno = PlayerPrefs.GetInt("levelno");
        if (GameManager.isendless == false)
        {
            // Needs levelno of at least 1 and within the length of finishtext outside endless
            // mode; level 3, for example, shows finishtext[2].
            finishtext[levelno - 1].SetActive(true);
        }
        // Runs for as long as the component lives, in levels as well as in endless mode.
        StartCoroutine(endlessTimeRoutine());

        //admob
        Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        //different banner-id & interstitial-id
        Admob.Instance().loadInterstitial();

        levelAd = new GoogleMobileAds.Api.InterstitialAd("YOUR_ADMOB_LEVEL_INTERSTITIAL_UNIT_ID");
        AdRequest request = new AdRequest.Builder().Build();
        levelAd.LoadAd(request);

    }


    /// <summary>
    /// Each pass adds one second and starts a new copy of itself after a scaled one-second wait, so
    /// time while timeScale is 0 is not counted. The counters rise before the wait: the 30th pass
    /// comes about 29 s after Start and sends Time 30, the next one sends 60.
    /// </summary>
    IEnumerator endlessTimeRoutine()
    {
        endLessTime += 1;
        timeLimit += 1;

        if (timeLimit == 30)
        {
            timeLimit = 0;
            AnalyticsEvent.Custom("EndLessTimePlay", new Dictionary<string, object> {   { "Time", endLessTime },
         });
        }
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(endlessTimeRoutine());
    }

    /// <summary>
    /// The rope branch and the tutorial branches form one else-if chain. The finish, diamond,
    /// spike, boost and health checks after it are separate ifs, so each of them is tested on every
    /// collision.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "rope")
        {
            // The hoop renderer sits two levels above the rope trigger, so every object tagged
            // "rope" needs a grandparent with a Renderer.
            check = col.transform;
            test = check.parent.parent;
            vibration.Vibrate(500);
            // Every sound in this class plays only when othersound.slidval is above zero.
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.newcollision);
            }

            // At zero health the rope hit fails the run, except on tutorial level 1, during a
            // boost or when the run has already failed.
            if (health == 0)
            {
                if (PlayerPrefs.GetInt("levelno") != 1)
                {
                    if (nofailwhenboost == false && isfail == false)
                    {
                        StartCoroutine(fail());
                    }
                }
            }
            else
            {
                // With health left, a hit costs one point and reload moves the rope back to the
                // start. For example, health 1 drops to 0 on the first hit and the next hit fails
                // the run. During a boost no point is lost and no reload happens.
                if (nofailwhenboost == false)
                {
                    health--;
                    healthimg.GetComponent<DOTweenAnimation>().DORestart();
                    StartCoroutine(reload());
                }
                // On the tutorial level, the hint plays on every hoop hit, whether or not health
                // was lost.
                if (PlayerPrefs.GetInt("levelno") == 1)
                {
                    healthimganim.GetComponent<DOTweenAnimation>().DORestart();
                    handmovleft.SetActive(false);
                    handmoveright.SetActive(false);
                    textpanel.SetActive(true);
                    tutorialtxt.text = "Don't Touch Hoop with Rope!!";
                    StartCoroutine(tuttextfalse2());
                }
                PlayerPrefs.SetInt("health", 0);
                HealthText.text = health.ToString();
            }

            // The hoop turns red only while the run is still going; stopanim turns that same hoop
            // white 0.4 s later.
            if (iscomplete == false && isfail == false)
            {
                test.GetComponent<Renderer>().material.color = Color.red;
                StartCoroutine(stopanim());
            }
        }

        else if (col.tag == "MoveLeft")
        {
            LeftMove = true;
            handmovleft.SetActive(true);
            cube1.SetActive(false);
            RingMover.rm.touch = true;
            touchtutorial.SetActive(true);
            shouldRopeMove = false;
            AnalyticsEvent.TutorialStep(1);

        }
        else if (col.tag == "MoveRight")
        {
            rightMove = true;
            handmoveright.SetActive(true);
            cube2.SetActive(false);
            touchtutorial1.SetActive(true);
            shouldRopeMove = false;
            RingMover.rm.touch = true;
            touchbtn.SetActive(false);
            AnalyticsEvent.TutorialStep(2);

        }

        else if (col.gameObject.CompareTag("boosttag"))
        {
            boostBtn.SetActive(true);
            touchbtn.SetActive(false);
            RingMover.rm.touch = false;
            stoprope = true;
            shouldRopeMove = false;
            colorpanel.SetActive(true);
            textpanel.SetActive(true);
            tutorialtxt.text = "Press boost button to boost the game with no fail!!";
            AnalyticsEvent.TutorialStep(5);

        }

        else if (col.gameObject.CompareTag("stickcube"))
        {
            textpanel.SetActive(true);
            tutorialtxt.text = "Collect!!";
            StartCoroutine(tuttextfalse1());
            AnalyticsEvent.TutorialStep(0);
        }
        else if (col.gameObject.CompareTag("cherrycube"))
        {
            textpanel.SetActive(true);
            tutorialtxt.text = "Collect!!";
            StartCoroutine(tuttextfalse1());
            AnalyticsEvent.TutorialStep(3);


        }

        else if (col.gameObject.CompareTag("healthcube"))
        {
            stoprope = true;
            textpanel.SetActive(true);
            tutorialtxt.text = "Collect AidBox to Get Health";
            StartCoroutine(tuttextfalse2());
            AnalyticsEvent.TutorialStep(6);



        }
        else if (col.gameObject.CompareTag("spikecube"))
        {
            textpanel.SetActive(true);
            tutorialtxt.text = "Avoid spikes!!";
            tutorialspikeparticle.SetActive(true);
            StartCoroutine(tuttextfalse1());
            StartCoroutine(spikeparticle());
            AnalyticsEvent.TutorialStep(4);

        }

        // Entering the finish marks the run complete and starts several timers at once: the gift
        // panel, the ending story panel at 2 s, and the completion steps in hereComplete.
        if (col.tag == "Complete")
        {
            iscomplete = true;
            // giftpanelLate opens the gift panel after 0.29 s. giftpanel then waits another 0.5 s.
            StartCoroutine(giftpanelLate());
            img.gameObject.SetActive(true);
            img.enabled = true;
            Invoke("endingStoryLate", 2f);
            StartCoroutine("hereComplete", 0.5f);
            // Level n shows AllNestLoop[n - 1] and AllEndingPanelTxt[n - 1] and starts its own
            // nest routine. A "levelno" outside 1 to 10 shows none of them.
            if (PlayerPrefs.GetInt("levelno") == 1)
            {
                foreach (GameObject item in AllNestLoop)
                {
                    item.SetActive(false);
                }
                AllNestLoop[0].SetActive(true);
                StartCoroutine(nest1change());
                foreach (GameObject item in AllEndingPanelTxt)
                {
                    item.SetActive(false);
                }
                AllEndingPanelTxt[0].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("levelno") == 2)
            {
                foreach (GameObject item in AllNestLoop)
                {
                    item.SetActive(false);
                }
                AllNestLoop[1].SetActive(true);
                StartCoroutine(nest2change());
                foreach (GameObject item in AllEndingPanelTxt)
                {
                    item.SetActive(false);
                }
                AllEndingPanelTxt[1].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("levelno") == 3)
            {
                foreach (GameObject item in AllNestLoop)
                {
                    item.SetActive(false);
                }
                AllNestLoop[2].SetActive(true);
                StartCoroutine(nest3change());
                foreach (GameObject item in AllEndingPanelTxt)
                {
                    item.SetActive(false);
                }
                AllEndingPanelTxt[2].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("levelno") == 4)
            {
                foreach (GameObject item in AllNestLoop)
                {
                    item.SetActive(false);
                }
                AllNestLoop[3].SetActive(true);
                StartCoroutine(nest4change());
                foreach (GameObject item in AllEndingPanelTxt)
                {
                    item.SetActive(false);
                }
                AllEndingPanelTxt[3].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("levelno") == 5)
            {
                foreach (GameObject item in AllNestLoop)
                {
                    item.SetActive(false);
                }
                AllNestLoop[4].SetActive(true);
                StartCoroutine(nest5change());
                foreach (GameObject item in AllEndingPanelTxt)
                {
                    item.SetActive(false);
                }
                AllEndingPanelTxt[4].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("levelno") == 6)
            {
                foreach (GameObject item in AllNestLoop)
                {
                    item.SetActive(false);
                }
                AllNestLoop[5].SetActive(true);
                StartCoroutine(nest6change());
                foreach (GameObject item in AllEndingPanelTxt)
                {
                    item.SetActive(false);
                }

                AllEndingPanelTxt[5].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("levelno") == 7)
            {
                foreach (GameObject item in AllNestLoop)
                {
                    item.SetActive(false);
                }
                AllNestLoop[6].SetActive(true);
                StartCoroutine(nest7change());
                foreach (GameObject item in AllEndingPanelTxt)
                {
                    item.SetActive(false);
                }
                AllEndingPanelTxt[6].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("levelno") == 8)
            {
                foreach (GameObject item in AllNestLoop)
                {
                    item.SetActive(false);
                }
                AllNestLoop[7].SetActive(true);
                StartCoroutine(nest8change());
                foreach (GameObject item in AllEndingPanelTxt)
                {
                    item.SetActive(false);
                }
                AllEndingPanelTxt[7].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("levelno") == 9)
            {
                foreach (GameObject item in AllNestLoop)
                {
                    item.SetActive(false);
                }
                AllNestLoop[8].SetActive(true);
                StartCoroutine(nest9change());
                foreach (GameObject item in AllEndingPanelTxt)
                {
                    item.SetActive(false);
                }
                AllEndingPanelTxt[8].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("levelno") == 10)
            {
                foreach (GameObject item in AllNestLoop)
                {
                    item.SetActive(false);
                }
                AllNestLoop[9].SetActive(true);
                StartCoroutine(nest10change());
                foreach (GameObject item in AllEndingPanelTxt)
                {
                    item.SetActive(false);
                }
                AllEndingPanelTxt[9].SetActive(true);
            }
        }




        // A diamond counts as a stick in levels and as a coin in endless mode, and the matching
        // HUD icon in GameManager pulses.
        if (col.tag == "Diamond")
        {
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.coin);
            }
            // On level 1, a stick image flies to the HUD and ropestart clears any tutorial stop
            // 1.5 s later.
            if (PlayerPrefs.GetInt("levelno") == 1)
            {
                stickmoveimg.SetActive(true);
                stickmoveimg.GetComponent<DOTweenPath>().DORestart();
                StartCoroutine(ropestart());
            }
            if (GameManager.isendless == true)
            {
                GameManager.instance.coinimg.GetComponent<DOTweenAnimation>().DORestart();
            }

            if (GameManager.isendless == false)
            {
                GameManager.instance.stikeimg.GetComponent<DOTweenAnimation>().DORestart();
            }
            // The count feeds the HUD and the fail panel now, and the stick totals or coin totals
            // later on completion or fail.
            levelDiamonds++;
            leveldiamonds.text = levelDiamonds.ToString();
            failLevelDiamond.text = levelDiamonds.ToString();
            StartCoroutine(activeparticle(DiamondParticleS, col.gameObject));
            ReposCube.GetComponent<RePositionRope>().diamondAdd(col.gameObject);

        }
        // Spike hits follow the same health rule as hoop hits. Unlike hoop hits, they show no
        // tutorial text and tint no hoop, and the explosion particle turns off after 1 s.
        if (col.tag == "Spike")
        {
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.newcollision);
            }
            vibration.Vibrate(500);
            StartCoroutine(activeparticle(dangerExplodeParticleS, col.gameObject));
            StartCoroutine(turnOffParticleS(dangerExplodeParticleS));
            ReposCube.GetComponent<RePositionRope>().spikeAdd(col.gameObject);
            if (health == 0)
            {
                if (PlayerPrefs.GetInt("levelno") == 1)
                {
                    // On the tutorial level, a spike at zero health ends the handling here, so the
                    // run is never failed there.
                    return;
                }
                else
                {
                    if (nofailwhenboost == false && isfail == false)
                    {
                        StartCoroutine(fail());
                    }
                }
            }
            else
            {
                if (nofailwhenboost == false)
                {
                    health--;
                    healthimg.GetComponent<DOTweenAnimation>().DORestart();
                    StartCoroutine(reload());
                }
                HealthText.text = health.ToString();
            }

        }
        // boostval climbs to 4 with the first four pickups. The fifth and any later one set the
        // slider to 5 and show the boost button instead, so five pickups are needed from an empty
        // meter.
        if (col.tag == "SpeedBoster")
        {
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.ropecollision);
            }
            ReposCube.GetComponent<RePositionRope>().PowerAdd(col.gameObject);

            StartCoroutine(activeparticle(BoostParticleS, col.gameObject));
            if (boostval < 4)
            {
                boostval++;
                // Plays the slider tween for 0.5 s to mark the gain.
                StartCoroutine(startanim());
                boostSlider.value = boostval;
            }
            else
            {
                boostSlider.value = boostval + 1;
                slideranim.GetComponent<DOTweenAnimation>().DOPlay();
                boostBtn.SetActive(true);
                if (othersound.slidval > 0)
                {
                    SoundMenager.Singlton.PlaySound(SoundGame.ropecollision);
                }
            }
        }
        // Health has no cap, so every pickup adds a point. On level 1 a health image flies to the
        // HUD and ropestart later clears the tutorial stop.
        if (col.tag == "HealthIncrease")
        {
            health++;
            healthimg.GetComponent<DOTweenAnimation>().DORestart();
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.ropecollision);
            }

            if (PlayerPrefs.GetInt("levelno") == 1)
            {
                healthmoveimg.SetActive(true);
                healthmoveimg.GetComponent<DOTweenPath>().DORestart();
                StartCoroutine(ropestart());
            }
            col.gameObject.SetActive(false);
            HealthText.text = health.ToString();

            StartCoroutine(activeparticle(HeatlhParticleS, col.gameObject));
            ReposCube.GetComponent<RePositionRope>().HealthAdd(col.gameObject);
        }



    }


    /// <summary>
    /// Opens the shop offer 9 s after level 6 is completed, while the "specialoffer" pref is not 1.
    /// backshopapnel closes it and goes on to the reward or complete panel.
    /// </summary>
    void specialofferLate()
    {
        GOTOSHOPPANEL.SetActive(true);
        coinpanelbtn.SetActive(false);
        GameManager.forspecialoffer = true;

    }
    /// <summary>
    /// Saves completion: the "ForStickes" flag, first-clear rewards, sticks still needed and
    /// achievements. It then starts the timed panels. The first clear of a level is detected by
    /// levelno being greater than the stored "Unlock".
    /// </summary>
    void hereComplete()
    {
        if (GameManager.isendless == false)
        {
            PlayerPrefs.SetInt("ForStickes", 1);
        }
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.complete);
        }

        completeparticleS.SetActive(true);



        shouldRopeMove = false;
        GameManager.instance.coinplusbtn.SetActive(true);//..added for store open
        // Level 6 without the offer bought gets the shop panel and level 4 gets the rate panel,
        // both after 9 s; level 1 reports the end of the tutorial.
        if (PlayerPrefs.GetInt("levelno") == 6 && PlayerPrefs.GetInt("specialoffer") != 1)
        {
            Invoke("specialofferLate", 9f);
        }
        else if (PlayerPrefs.GetInt("levelno") == 4)
        {
            Invoke("ratelate", 9f);
            coinpanelbtn.SetActive(false);
        }

        else if (PlayerPrefs.GetInt("levelno") == 1)
        {
            AnalyticsEvent.TutorialComplete();
        }
        shouldRopeMove = false;
        levelno = PlayerPrefs.GetInt("levelno");
        if (levelno > PlayerPrefs.GetInt("Unlock"))
        {
            // First-clear rewards: 3 more gift diamonds and 100 more coins in the "Totalcoins"
            // pref.
            PlayerPrefs.SetInt("notchangegfteddiamondval", 1);
            daimondgift += 3;
            PlayerPrefs.SetInt("gifteddiamond", daimondgift);
            dmndGiftTemp = 0;
            PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt("Totalcoins") + 100);

            StartCoroutine("giftpanel", 0.6f);
            nocompltext = true;
            int totstickes = PlayerPrefs.GetInt("TotalSticks");

            // The old stick total is kept in "animstikes" so compStikeAnim can count up from it.
            // With 40 stored sticks and 15 collected, "animstikes" is 40, "TotalSticks" becomes 55
            // and the animation shows 41 up to 55.
            PlayerPrefs.SetInt("animstikes", PlayerPrefs.GetInt("TotalSticks"));
            totstickes = totstickes + levelDiamonds;
            tempcomstikes = levelDiamonds;
            GIFTEDCOINS.SetActive(true);
            PlayerPrefs.SetInt("TotalSticks", totstickes);
            
            giftdiamondtext.text = PlayerPrefs.GetInt("gifteddiamond").ToString();
          
          
            // Reports only the tier the new stick total falls in. For example, 60 sticks reports
            // only the 50-stick tier; the top tier takes 200 or more.
            if (PlayerPrefs.GetInt("TotalSticks") >= 10 && PlayerPrefs.GetInt("TotalSticks") < 50)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_10_STICKS", 100.0f, (bool success) =>
                {
                                    if (success)
                                    {
                                        Debug.Log("10th achievement Success");
                                    }
                                    else
                                    {
                                        Debug.Log("10th achievement Failed");
                                    }
                });
            }
            else if (PlayerPrefs.GetInt("TotalSticks") >= 50 && PlayerPrefs.GetInt("TotalSticks") < 100)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_50_STICKS", 100.0f, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("10th achievement Success");
                    }
                    else
                    {
                        Debug.Log("10th achievement Failed");
                    }
                });
            }
            else if (PlayerPrefs.GetInt("TotalSticks") >= 100 && PlayerPrefs.GetInt("TotalSticks") < 200)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_100_STICKS", 100.0f, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("10th achievement Success");
                    }
                    else
                    {
                        Debug.Log("10th achievement Failed");
                    }
                });
            }
            else if (PlayerPrefs.GetInt("TotalSticks") >= 200)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_200_STICKS", 100.0f, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("10th achievement Success");
                    }
                    else
                    {
                        Debug.Log("10th achievement Failed");
                    }
                });
            }
            // Storing the level as unlocked makes later replays take the else branch, which grants
            // no bonus.
            PlayerPrefs.SetInt("Unlock", levelno);
        }
        else
        {
            // On a replay only the stored gift count is shown and diamondCountText runs;
            // nocompltext false lets complete change the top image.
            daimondgift = PlayerPrefs.GetInt("gifteddiamond");
            giftdiamondtext.text = daimondgift.ToString();
            StartCoroutine(diamondCountText());
            nocompltext = false;

        }
        shouldRopeMove = false;




        mainboost.GetComponent<DOTweenAnimation>().DOPause();
        StartCoroutine("complete", 0.8f);
        StopCoroutine(giftpanelLate());

        abovecompremstickstxt.text = PlayerPrefs.GetInt("TotalSticks").ToString();
        // The stick count is taken off what is still needed: 200 needed and 15 collected leaves
        // 185. A result below 0 is saved as it is without changing the label, and the next
        // completion then enters the else branch, sets it to 0 and shows "00".
        if (Remainningstikes >= 0)
        {
            levelstickes = levelDiamonds;
            Remainningstikes = Remainningstikes - levelstickes;
            if (Remainningstikes >= 0)
            {
                RemSticktext.text = Remainningstikes.ToString();
            }
        }
        else
        {
            Remainningstikes = 0;
            levelstickes = levelDiamonds;
            RemSticktext.text = "00";
        }

        PlayerPrefs.SetInt("Remainningstikes", Remainningstikes);
        PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt("Totalcoins"));
        // The level time sent is the seconds since Start counted by endlessTimeRoutine.
        AnalyticsEvent.LevelComplete(levelno, new Dictionary<string, object> {
         { "Time", endLessTime },
         });
        // Each level from 1 to 10 reports its own achievement; level 10 uses the highest-level ID.
        if (PlayerPrefs.GetInt("levelno") == 1)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_1", 100.0f, (bool success) =>
            {
                             if (success)
                             {
                                 Debug.Log("1st achievement Success");
                             }
                             else
                             {
                                 Debug.Log("1st achievement Failed");
                             }
            });
        }
        if (PlayerPrefs.GetInt("levelno") == 2)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_2", 100.0f, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("2nd achievement Success");
                }
                else
                {
                    Debug.Log("2nd achievement Failed");
                }
            });
         }
        if (PlayerPrefs.GetInt("levelno") == 3)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_3", 100.0f, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("3rd achievement Success");
                }
                else
                {
                    Debug.Log("3rd achievement Failed");
                }
            });
        }

        if (PlayerPrefs.GetInt("levelno") == 4)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_4", 100.0f, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("4th achievement Success");
                }
                else
                {
                    Debug.Log("4th achievement Failed");
                }
            });

        }

        if (PlayerPrefs.GetInt("levelno") == 5)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_5", 100.0f, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("5th achievement Success");
                }
                else
                {
                    Debug.Log("5th achievement Failed");
                }
            });
        }

        if (PlayerPrefs.GetInt("levelno") == 6)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_6", 100.0f, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("6th achievement Success");
                }
                else
                {
                    Debug.Log("6th achievement Failed");
                }
            });
        }
        if (PlayerPrefs.GetInt("levelno") == 7)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_7", 100.0f, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("7th achievement Success");
                }
                else
                {
                    Debug.Log("7th achievement Failed");
                }
            });
        }
        if (PlayerPrefs.GetInt("levelno") == 8)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_8", 100.0f, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("8th achievement Success");
                }
                else
                {
                    Debug.Log("8th achievement Failed");
                }
            });

        }
        if (PlayerPrefs.GetInt("levelno") == 9)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_9", 100.0f, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("9th achievement Success");
                }
                else
                {
                    Debug.Log("9th achievement Failed");
                }
            });

        }
        if (PlayerPrefs.GetInt("levelno") == 10)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_HIGHEST_LEVEL", 100.0f, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("10th achievement Success");
                }
                else
                {
                    Debug.Log("10th achievement Failed");
                }
            });

        }
    }

    /// <summary>
    /// Opens the rating panel 9 s after level 4 is completed; backfromrateus closes it and opens
    /// the next panel.
    /// </summary>
    void ratelate()
    {
        Rateuspanel.SetActive(true);
    }

    /// <summary>
    /// Waits 4.55 s, shows the ending particle for 1.2 s, then swaps the nest from its first
    /// looping animation to its second, about 5.75 s after the finish. nest2change through
    /// nest11change do the same for the next indices.
    /// </summary>
    IEnumerator nest1change()
    {
        yield return new WaitForSeconds(4.5f);
        yield return new WaitForSeconds(0.05f);
        endingstoryParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        endingstoryParticle.gameObject.SetActive(false);
        AllNestLoop[0].SetActive(false);
        AllNestLoopAnim2[0].SetActive(true);

    }

    IEnumerator nest2change()
    {
        yield return new WaitForSeconds(4.5f);
        yield return new WaitForSeconds(0.05f);
        endingstoryParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        endingstoryParticle.gameObject.SetActive(false);
        AllNestLoop[1].SetActive(false);
        AllNestLoopAnim2[1].SetActive(true);

    }

    IEnumerator nest3change()
    {
        yield return new WaitForSeconds(4.5f);
        yield return new WaitForSeconds(0.05f);
        endingstoryParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        endingstoryParticle.gameObject.SetActive(false);
        AllNestLoop[2].SetActive(false);
        AllNestLoopAnim2[2].SetActive(true);

    }

    IEnumerator nest4change()
    {
        yield return new WaitForSeconds(4.5f);
        yield return new WaitForSeconds(0.05f);
        endingstoryParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        endingstoryParticle.gameObject.SetActive(false);
        AllNestLoop[3].SetActive(false);
        AllNestLoopAnim2[3].SetActive(true);

    }

    IEnumerator nest5change()
    {
        yield return new WaitForSeconds(4.5f);
        yield return new WaitForSeconds(0.05f);
        endingstoryParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        endingstoryParticle.gameObject.SetActive(false);
        AllNestLoop[4].SetActive(false);
        AllNestLoopAnim2[4].SetActive(true);

    }

    IEnumerator nest6change()
    {
        yield return new WaitForSeconds(4.5f);
        yield return new WaitForSeconds(0.05f);
        endingstoryParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        endingstoryParticle.gameObject.SetActive(false);
        AllNestLoop[5].SetActive(false);
        AllNestLoopAnim2[5].SetActive(true);

    }

    IEnumerator nest7change()
    {
        yield return new WaitForSeconds(4.5f);
        yield return new WaitForSeconds(0.05f);
        endingstoryParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        endingstoryParticle.gameObject.SetActive(false);
        AllNestLoop[6].SetActive(false);
        AllNestLoopAnim2[6].SetActive(true);

    }

    IEnumerator nest8change()
    {
        yield return new WaitForSeconds(4.5f);
        yield return new WaitForSeconds(0.05f);
        endingstoryParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        endingstoryParticle.gameObject.SetActive(false);
        AllNestLoop[7].SetActive(false);
        AllNestLoopAnim2[7].SetActive(true);

    }

    IEnumerator nest9change()
    {
        yield return new WaitForSeconds(4.5f);
        yield return new WaitForSeconds(0.05f);
        endingstoryParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        endingstoryParticle.gameObject.SetActive(false);
        AllNestLoop[8].SetActive(false);
        AllNestLoopAnim2[8].SetActive(true);

    }
    IEnumerator nest10change()
    {
        yield return new WaitForSeconds(4.5f);
        yield return new WaitForSeconds(0.05f);
        endingstoryParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        endingstoryParticle.gameObject.SetActive(false);
        AllNestLoop[9].SetActive(false);
        AllNestLoopAnim2[9].SetActive(true);

    }
    /// <summary>
    /// Same sequence for index 10, which needs AllNestLoop and AllNestLoopAnim2 to hold at least 11
    /// entries.
    /// </summary>
    IEnumerator nest11change()
    {
        yield return new WaitForSeconds(4.5f);
        yield return new WaitForSeconds(0.05f);
        endingstoryParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        endingstoryParticle.gameObject.SetActive(false);
        AllNestLoop[10].SetActive(false);
        AllNestLoopAnim2[10].SetActive(true);

    }

    IEnumerator giftpanelLate()
    {
        yield return new WaitForSeconds(0.29f);
        StartCoroutine(giftpanel());
    }

    /// <summary>
    /// Shows the ending story panel 2 s after the finish and hides img. The eagle wings hide 1 s
    /// later and the bird's stick 1.2 s later.
    /// </summary>
    void endingStoryLate()
    {
        EndingStoryPanel.SetActive(true);
        img.gameObject.SetActive(false);
        Invoke("endEagleWingDisappear", 1f);
        Invoke("stick", 1.2f);
    }
    void endEagleWingDisappear()
    {
        LeftEndEagleWing.SetActive(false);
        RightEndEagleWing.SetActive(false);
    }

    void stick()
    {
        birdstick.SetActive(false);
    }
    /// <summary>
    /// Copies the hoop into a local first, so a later hit that changes test still lets this hoop
    /// return to white.
    /// </summary>
    IEnumerator stopanim()
    {
        Transform hoop = test;
        yield return new WaitForSeconds(0.4f);
        hoop.GetComponent<Renderer>().material.color = Color.white;

    }
    /// <summary>
    /// Adds one stick to the label every 0.1 s until tempcomstikes reaches 0, then starts the gift
    /// count-up. For example, 15 sticks take about 1.5 s.
    /// </summary>
    IEnumerator compStikeAnim()
    {
        yield return new WaitForSeconds(0.1f);
        if (tempcomstikes > 0)
        {
            tempcomstikes--;
            tempstikevalue++;
            levelstickestext.text = (PlayerPrefs.GetInt("animstikes") + tempstikevalue).ToString();
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.coincollection);
            }
            StartCoroutine(compStikeAnim());
        }
        else
        {
            StartCoroutine(diamondgiftanim());
            StopCoroutine(compStikeAnim());
        }
    }

    /// <summary>
    /// Each 0.1 s step adds one to dmndGiftTemp, up to 3, while the level is still above the stored
    /// "Unlock". Otherwise it shows compPbtn and stops the coin sound.
    /// </summary>
    IEnumerator diamondgiftanim()
    {
        yield return new WaitForSeconds(0.1f);
        if (dmndGiftTemp < 3 && levelno > PlayerPrefs.GetInt("Unlock"))
        {
            dmndGiftTemp++;
            DOrignal = PlayerPrefs.GetInt("gifteddiamond") + dmndGiftTemp;

            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.coincollection);
            }
            if (dmndGiftTemp < 3)
            {
                StartCoroutine(diamondgiftanim());
            }
        }
        else
        {
            compPbtn.SetActive(true);
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.StopSound(SoundGame.coincollection);
            }
        }

    }
    /// <summary>
    /// Clears the tutorial stop after 1.5 s, so the next hit's reload runs its countdown and
    /// resumeAfterHit moves the rope again.
    /// </summary>
    IEnumerator ropestart()
    {
        yield return new WaitForSeconds(1.5f);
        stoprope = false;
    }

    IEnumerator spikeparticle()
    {
        yield return new WaitForSeconds(2f);
        tutorialspikeparticle.SetActive(false);

    }
    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the reward path covers levels 1, 2, 3, 5, 7, 8 and 9
    /// always, and level 6 only when "specialoffer" is 1. Level 4, level 10 and level 6 without the
    /// offer set show instead, which backshopapnel and backfromrateus read to open the reward panel
    /// once their panel closes.
    /// </summary>
    IEnumerator giftpanel()
    {
        yield return new WaitForSeconds(0.5f);
        if (PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 2 || PlayerPrefs.GetInt("levelno") == 3 || PlayerPrefs.GetInt("levelno") == 5 || PlayerPrefs.GetInt("levelno") == 6 && PlayerPrefs.GetInt("specialoffer") == 1 || PlayerPrefs.GetInt("levelno") == 7 || PlayerPrefs.GetInt("levelno") == 8 || PlayerPrefs.GetInt("levelno") == 9)
        {
            // The reward panel opens 9 s later; fillanim waits the same 9 s before filling it.
            Invoke("daiReward", 9f);
            StartCoroutine(fillanim());
            gmobj.changeTopImage(4);
            coinpanelbtn.SetActive(false);
        }
        else
        {
            show = true;
        }
        Invoke("TOPlate", 9f);

        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.chest);
        }
        PlayerPrefs.SetInt("gifteddiamond1", daimondgift);

    }
    /// <summary>
    /// Opens the reward panel. On levels 3, 5, 7 and 9 it also shows the level interstitial, if one
    /// has loaded and the "RemoveAllAds" pref is not 1, and then requests the next one.
    /// </summary>
    void daiReward()
    {
        Diamondrewardpanel.SetActive(true);

        if (PlayerPrefs.GetInt("levelno") == 3 || PlayerPrefs.GetInt("levelno") == 5 || PlayerPrefs.GetInt("levelno") == 7 || PlayerPrefs.GetInt("levelno") == 9)
        {
            if (levelAd.IsLoaded() && PlayerPrefs.GetInt("RemoveAllAds") != 1)
            {
              
                  levelAd.Show();
                AdRequest request = new AdRequest.Builder().Build();
                levelAd.LoadAd(request);
            }
        }
    }

    /// <summary>
    /// Fills the three reward images 0.4, 0.6 and 0.8 s apart and then shows the OK button. Levels
    /// 4 and 6 start at once, as when backshopapnel or backfromrateus open the panel in the same
    /// frame. Other levels wait 9 s first, so the fills come at 9.4, 10.0 and 10.8 s, after
    /// daiReward opens the panel at 9 s.
    /// </summary>
    IEnumerator fillanim()
    {
        if (PlayerPrefs.GetInt("levelno") == 4 || PlayerPrefs.GetInt("levelno") == 6)
        {
            yield return new WaitForSeconds(0.4f);
            fillimg1.SetActive(true);
            fillimg1.GetComponent<DOTweenAnimation>().DORestart();
            yield return new WaitForSeconds(0.6f);
            fillimg2.SetActive(true);
            fillimg2.GetComponent<DOTweenAnimation>().DORestart();
            yield return new WaitForSeconds(0.8f);
            fillimg3.SetActive(true);
            fillimg3.GetComponent<DOTweenAnimation>().DORestart();
            okbtnreward.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(9f);
            yield return new WaitForSeconds(0.4f);
            fillimg1.SetActive(true);
            fillimg1.GetComponent<DOTweenAnimation>().DORestart();
            yield return new WaitForSeconds(0.6f);
            fillimg2.SetActive(true);
            fillimg2.GetComponent<DOTweenAnimation>().DORestart();
            yield return new WaitForSeconds(0.8f);
            fillimg3.SetActive(true);
            fillimg3.GetComponent<DOTweenAnimation>().DORestart();
            okbtnreward.SetActive(true);
        }
    }




    /// <summary>
    /// After 1 s it chooses the completion path with the same level test as giftpanel. Reward
    /// levels open the complete panel 9 s later, and on a first clear nocompltext keeps the top
    /// image unchanged here. Level 4 only sets the top image, and the remaining levels set the
    /// GameManager state flags.
    /// </summary>
    IEnumerator complete()
    {

        yield return new WaitForSeconds(1.0f);
        if (PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 2 || PlayerPrefs.GetInt("levelno") == 3 || PlayerPrefs.GetInt("levelno") == 5 || PlayerPrefs.GetInt("levelno") == 6 && PlayerPrefs.GetInt("specialoffer") == 1 || PlayerPrefs.GetInt("levelno") == 7 || PlayerPrefs.GetInt("levelno") == 8 || PlayerPrefs.GetInt("levelno") == 9)
        {

            Invoke("completepanelLate", 9f);
            GameManager.forpause = false;
            GameManager.forfail = false;
            GameManager.forcomplete = true;
            if (nocompltext == false)
            {
                gmobj.changeTopImage(2);
            }
            Invoke("TOPlate", 9f);

        }
        else if (PlayerPrefs.GetInt("levelno") == 4)
        {
            Invoke("TOPlate", 9f);
            gmobj.changeTopImage(8);
        }
        else
        {
            if (PlayerPrefs.GetInt("specialoffer") != 1 && PlayerPrefs.GetInt("levelno") == 6)
            {
                Invoke("TOPlate", 9f);
                gmobj.changeTopImage(7);
            }
            GameManager.forpause = false;
            GameManager.forfail = false;
            GameManager.forcomplete = true;
        }




        // Level 10 hides the HUD and plays the ending story instead of the usual panels.
        if (PlayerPrefs.GetInt("levelno") == 10)
        {

            StartCoroutine(showEndingpanel());
            pausebtn.SetActive(false);
            healthimg.SetActive(false);
            sliderS.SetActive(false);
            boostBtn.SetActive(false);
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.endingstory);
            }
        }
    }

    /// <summary>
    /// Opened 9 s after complete chooses the reward path; it replaces the ending story panel with
    /// the complete panel.
    /// </summary>
    void completepanelLate()
    {

        completepanel.SetActive(true);
        EndingStoryPanel.SetActive(false);
    }

    /// <summary>
    /// After 9 s it restores timeScale to 1, shows the ending scene with the sixth background and
    /// the ending birds, and hides the ring and the MR object. After 5 s more it opens the complete
    /// panel with only the next button and counts the sticks up. texture needs at least six
    /// entries.
    /// </summary>
    IEnumerator showEndingpanel()
    {
        Invoke("TOPlate", 9f);
        yield return new WaitForSeconds(9f);
        Time.timeScale = 1;
        endingpanel.SetActive(true);

        RING.SetActive(false);
        MR.SetActive(false);
        foreach (GameObject item in texture)
        {
            item.SetActive(false);
        }
        texture[5].SetActive(true);

        foreach (GameObject item in endingstorybirds)
        {
            item.SetActive(true);
        }
        yield return new WaitForSeconds(5f);
        continuebtn.SetActive(false);
        nextbtn.SetActive(true);
        homebtn.SetActive(false);
        completepanel.SetActive(true);
        StartCoroutine(compStikeAnim());
        endingpanel.SetActive(false);
        gmobj.changeTopImage(2);
    }
    /// <summary>
    /// Plays the slider tween for half a second and pauses it, marking each boost pickup.
    /// </summary>
    IEnumerator startanim()
    {
        slideranim.GetComponent<DOTweenAnimation>().DOPlay();
        yield return new WaitForSeconds(0.5f);
        slideranim.GetComponent<DOTweenAnimation>().DOPause();

    }

    /// <summary>
    /// Hides the pickup and moves the shared particle object 0.1 to the right of it before playing.
    /// A second pickup of the same kind moves that same particle to the new place.
    /// </summary>
    IEnumerator activeparticle(GameObject particle, GameObject pickup)
    {
        pickup.SetActive(false);
        particle.transform.position = pickup.transform.position + new Vector3(0.1f, 0, 0);
        particle.SetActive(true);
        particle.GetComponent<ParticleSystem>().Play();

        yield return new WaitForSeconds(0f);

    }
    /// <summary>
    /// Ends a boost after 5 s. scoreIncTimer is divided by 4 at the start and multiplied by 4 here,
    /// so a boost takes it from 0.5 to 0.125 and back to 0.5.
    /// </summary>
    public IEnumerator sppedNormal()
    {
        // Multiplying by 4 undoes the division in BoostUP, so the timer returns to its value from
        // before the boost.
        yield return new WaitForSeconds(5);
        RingMover.scoreIncTimer = RingMover.scoreIncTimer * 4.0f;

        birdanim["Flying"].speed = 1f;
        birdanim1["Flying"].speed = 1f;
        birdanim2["Flying"].speed = 1f;
        birdanim3["Flying"].speed = 1f;

        // From here on, hoop and spike hits cost health or fail the run again.
        nofailwhenboost = false;
        mainboost.GetComponent<DOTweenAnimation>().DOPause();
        boosteffectbool=true;
        boostplaying.SetActive(false);

    }
    /// <summary>
    /// Speeds up only the chosen bird, empties the boost meter and makes hits harmless for 5 s,
    /// after which sppedNormal ends the boost. The button is hidden at once, so five more pickups
    /// are needed before the next boost.
    /// </summary>
    public void BoostUP()
    {

        if (birdindex == 0)
        {
            birdanim["Flying"].speed = 2f;
        }
        if (birdindex == 1)
        {
            birdanim1["Flying"].speed = 3f;
        }
        if (birdindex == 2)
        {
            birdanim2["Flying"].speed = 15f;
        }
        if (birdindex == 3)
        {
            birdanim3["Flying"].speed = 20f;
        }
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.boostbutton);
        }
        boostSlider.value = 0f;
        boostval = 0;
        nofailwhenboost = true;
        // On the tutorial level, pressing boost ends the boost step: the rope moves, taps work
        // again and the prompt panel closes.
        if (PlayerPrefs.GetInt("levelno") == 1)
        {
            stoprope = false;
            shouldRopeMove = true;
            RingMover.rm.touch = true;
            touchbtn.SetActive(true);
            textpanel.SetActive(false);
            tutorialtxt.text = string.Empty;
            colorpanel.SetActive(false);
        }
        boosteffectbool = false;
        RingMover.scoreIncTimer = RingMover.scoreIncTimer / 4.0f;
        mainboost.GetComponent<DOTweenAnimation>().DOPlay();
        StartCoroutine(sppedNormal());
        // The boost effect shows only while the run is still going.
        if (isfail == false && iscomplete == false)
        {
            boostplaying.SetActive(true);
        }
        boostBtn.SetActive(false);
        slideranim.GetComponent<DOTweenAnimation>().DOPause();
    }

    /// <summary>
    /// Called after a hit that costs health. It shows the danger panel, moves the rope back to the
    /// spawn point, and resumeAfterHit starts it again after 3 s.
    /// </summary>
    public IEnumerator reload()
    {
        failDangerPanel.SetActive(true);
        // The countdown and the touch lock run only when no tutorial stop is set; with stoprope
        // true, the rope simply stays still.
        if(stoprope==false)
        {
            StartCoroutine(countingGO());
            touchbtn.SetActive(false);
            RingMover.rm.touch = false;
        }

        // Clearing isfail here lets the next zero-health hit start fail again.
        isfail = false;
        shouldRopeMove = false;
        mainboost.GetComponent<DOTweenAnimation>().DOPause();
        transform.position = originalpos;

        StartCoroutine(resumeAfterHit());
        yield return new WaitForSeconds(1);
        // One second after the hit, Serialize saves and then reloads its data.
        Serialize.instance.savedata();
        Serialize.instance.loaddata();



    }
    /// <summary>
    /// After 3 s it closes the danger panel, shows the ring again and turns taps back on. The rope
    /// moves again only when no tutorial stop is set.
    /// </summary>
    IEnumerator resumeAfterHit()
    {

        yield return new WaitForSeconds(3);
        if(stoprope == false)
        {
            shouldRopeMove = true;
        }
       

        failDangerPanel.SetActive(false);
        rings[ringindex].SetActive(true);
        RingMover.rm.touch = true;
        touchbtn.SetActive(true);

        StopCoroutine(parrotmovement());
    }
    /// <summary>
    /// Sets isfail at once so further hits cannot start fail again, then waits 2 s before it fills
    /// the fail panel for endless mode (coins) or levels (sticks).
    /// </summary>
    public IEnumerator fail()
    {
        failDangerPanel.SetActive(true);
        StopCoroutine(countingGO());
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Gameover);
        }
        isfail = true;
        shouldRopeMove = false;
        mainboost.GetComponent<DOTweenAnimation>().DOPause();
        StartCoroutine(turnoffbird());
        yield return new WaitForSeconds(2f);




        if (GameManager.isendless)
        {
            // The run's coins are saved under "levelDiamonds" for doubleyourcoins and added to
            // "Totalcoins" at once; diamondCountText then counts the on-screen total up from
            // totalDiamonds to the same sum.
            PlayerPrefs.SetInt("levelDiamonds", levelDiamonds);
            PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt("Totalcoins") + levelDiamonds);
            StartCoroutine(diamondCountText());
            failTotalDiamond.text = totalDiamonds.ToString();
            doublecoinbtn.SetActive(true);
            failDangerPanel.SetActive(false);
            // Only the tier the new total falls in is reported. The top tier takes 5000 or more.
            if(PlayerPrefs.GetInt("Totalcoins") >= 300 && PlayerPrefs.GetInt("Totalcoins") < 500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_300_COINS", 100.0f, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("10th achievement Success");
                    }
                    else
                    {
                        Debug.Log("10th achievement Failed");
                    }
                });
            }
            else if (PlayerPrefs.GetInt("Totalcoins") >= 500 && PlayerPrefs.GetInt("Totalcoins") < 1000 )
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_500_COINS", 100.0f, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("10th achievement Success");
                    }
                    else
                    {
                        Debug.Log("10th achievement Failed");
                    }
                });
            }
            else if (PlayerPrefs.GetInt("Totalcoins") >= 1000 && PlayerPrefs.GetInt("Totalcoins") < 2500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1000_COINS", 100.0f, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("10th achievement Success");
                    }
                    else
                    {
                        Debug.Log("10th achievement Failed");
                    }
                });
            }
            else if (PlayerPrefs.GetInt("Totalcoins") >= 2500 && PlayerPrefs.GetInt("Totalcoins") < 5000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2500_COINS", 100.0f, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("10th achievement Success");
                    }
                    else
                    {
                        Debug.Log("10th achievement Failed");
                    }
                });
            }
            else if (PlayerPrefs.GetInt("Totalcoins") >= 5000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5000_COINS", 100.0f, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("10th achievement Success");
                    }
                    else
                    {
                        Debug.Log("10th achievement Failed");
                    }
                });
            }
        }
        else if (GameManager.isendless == false)
        {
            failTotalDiamond.text = totalDiamonds.ToString();
            faillevelDaimondimg.SetActive(false);
            faillevelstike.SetActive(true);
            FailTotalDiamondimg.SetActive(false);
            failremaininsticks.SetActive(true);
            abovecoinimg.SetActive(false);
            abovestikeimg.SetActive(true);
            totalfailstickimg.SetActive(true);
            respawnbtn.SetActive(true);
            // Shows the saved counts once a level has been completed, "00" when nothing is left to
            // collect, and "200" only before any completion while sticks are still needed.
            if (PlayerPrefs.GetInt("ForStickes") == 1 && Remainningstikes >= 0)
            {
                failremaingsticktext.text = PlayerPrefs.GetInt("Remainningstikes").ToString();
                abovestickestxt.text = PlayerPrefs.GetInt("TotalSticks").ToString();
            }
            else if (Remainningstikes <= 0)
            {
                failremaingsticktext.text = "00";
                abovestickestxt.text = PlayerPrefs.GetInt("TotalSticks").ToString();
            }
            else
            {
                failremaingsticktext.text = "200";
                abovestickestxt.text = "200";
            }
            failDangerPanel.SetActive(false);
            AnalyticsEvent.LevelFail(levelno);
        }

        GameManager.instance.coinplusbtn.SetActive(true); // ..added for shop op


        // Opens the fail panel, sets the GameManager state to failed, turns on every top border
        // item except the first, and starts the parrot loop.
        failpanel.SetActive(true);
        GameManager.forcomplete = false;
        GameManager.forpause = false;
        GameManager.forfail = true;
        foreach (var item in GameManager.instance.topborder)
        {
            item.SetActive(true);
        }
        GameManager.instance.topborder[0].SetActive(false);
        gmobj.changeTopImage(3);
        StartCoroutine(parrotmovement());

    }
    /// <summary>
    /// Blinks the eye and moves the mouth every second and restarts itself without end. It uses
    /// realtime waits, so it keeps running when timeScale is 0. In endless mode it hides the double
    /// button once adbool is false.
    /// </summary>
    IEnumerator parrotmovement()
    {
        if (adbool == false && GameManager.isendless)
        {
            doublecoinbtn.SetActive(false);
        }
        yield return new WaitForSecondsRealtime(0.5f);
        openeye.fillAmount = 0;
        mouthopen.SetActive(true);
        mouthclose.SetActive(false);
        yield return new WaitForSecondsRealtime(0.5f);
        mouthopen.SetActive(false);
        mouthclose.SetActive(true);
        openeye.fillAmount = 1;
        StartCoroutine(parrotmovement());

    }

    /// <summary>
    /// Swaps the chosen bird for its particle 0.1 s into the fail; counting and getrespawn turn the
    /// bird back on.
    /// </summary>
    IEnumerator turnoffbird()
    {
        yield return new WaitForSeconds(0.1f);
        birds[birdindex].SetActive(false);
        BirdParticleS.SetActive(true);
    }




    IEnumerator turnOffParticleS(GameObject PS)
    {
        yield return new WaitForSeconds(1f);
        PS.SetActive(false);
    }




    /// <summary>
    /// In endless mode, each 0.1 s step moves one coin from levelDiamonds to totalDiamonds and
    /// updates both labels, until levelDiamonds is 0. For example, 3 coins with a total of 100 show
    /// 101, 102 and 103 over about 0.6 s. In levels it only shows the stored stick total when
    /// sticks were collected.
    /// </summary>
    IEnumerator diamondCountText()
    {
        yield return new WaitForSeconds(0.1f);
        if (GameManager.isendless)
        {
            templeveldiamond = levelDiamonds;
            movingcoin.SetActive(true);
            if (levelDiamonds > 0)
            {
                if (levelDiamonds > 0)
                {
                    levelDiamonds -= 1;
                    totalDiamonds++;
                }

                else
                {
                    failLevelDiamond.text = "0";
                }
                if (othersound.slidval > 0)
                {
                    SoundMenager.Singlton.PlaySound(SoundGame.chest);
                }
                movingcoin.GetComponent<DOTweenAnimation>().DORestart();
                failTotalDiamond.text = totalDiamonds.ToString();
                abovecointext.text = totalDiamonds.ToString();
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                // Reached only when the count starts at 0, so templeveldiamond is 0 and the labels
                // show the stored "Totalcoins".
                temptotaldiamomds = PlayerPrefs.GetInt("Totalcoins") + templeveldiamond;
                failTotalDiamond.text = temptotaldiamomds.ToString();
                abovecointext.text = temptotaldiamomds.ToString();
                movingcoin.SetActive(false);
                movingcoin.GetComponent<DOTweenAnimation>().DOPause();
            }
            if (levelDiamonds > 0)
            {
                StartCoroutine(diamondCountText());
            }
            else
            {
                movingcoin.SetActive(false);
                StopCoroutine(diamondCountText());
            }

        }
        else if (GameManager.isendless == false && levelstickes > 0)
        {
            levelstickestext.text = PlayerPrefs.GetInt("TotalSticks").ToString();
        }
    }

    /// <summary>
    /// Loads the main menu scene without blocking and ends when loading is done.
    /// </summary>
    IEnumerator movetoMainMenu()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("MainMenu");
        yield return async;
    }
    /// <summary>
    /// OK on the reward panel: it closes the panel, opens the complete panel and starts the stick
    /// count, which ends in the gift count-up and compPbtn.
    /// </summary>
    public void okbtn()
    {
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        Invoke("TOPlate", 9f);
        gmobj.changeTopImage(2);
        Diamondrewardpanel.SetActive(false);
        nocompltext = false;
        completepanel.SetActive(true);
        coinpanelbtn.SetActive(true);
        compPbtn.SetActive(false);
        StartCoroutine(compStikeAnim());
    }
    /// <summary>
    /// Tap for the first tutorial step: it hides the hint and moves the rope again.
    /// </summary>
    public void touchtrue()
    {
        touchtutorial.SetActive(false);
        touchbtn.SetActive(true);
        shouldRopeMove = true;
        handmovleft.SetActive(false);

    }
    /// <summary>
    /// Tap for the second tutorial step: it moves the rope again and shows a closing message for 2
    /// s.
    /// </summary>
    public void touchtrue1()
    {
        touchtutorial1.SetActive(false);
        touchbtn.SetActive(true);
        shouldRopeMove = true;
        handmoveright.SetActive(false);
        textpanel.SetActive(true);
        tutorialtxt.text = "YOU ARE GOOD TO GO!!";
        StartCoroutine(tuttextfalse());

    }

    IEnumerator tuttextfalse()
    {
        yield return new WaitForSeconds(2.0f);
        textpanel.SetActive(false);
        tutorialtxt.text = string.Empty;
    }

    /// <summary>
    /// Besides clearing the prompt, on level 1 it pauses the health hint animation that the hoop
    /// tutorial started.
    /// </summary>
    IEnumerator tuttextfalse2()
    {
        yield return new WaitForSeconds(2.0f);
        textpanel.SetActive(false);
        tutorialtxt.text = string.Empty;
        if(PlayerPrefs.GetInt("levelno") == 1)
        {
            healthimganim.GetComponent<DOTweenAnimation>().DOPause();
        }
    }
    IEnumerator tuttextfalse1()
    {
        yield return new WaitForSeconds(2.0f);
        textpanel.SetActive(false);
        tutorialtxt.text = string.Empty;
    }


    /// <summary>
    /// Shows an ad to double the run's coins. It tries Unity Ads first and the AdMob interstitial
    /// second; with no network or no ad ready it shows a message for 2 s. isbtnpresedR keeps a
    /// second press from starting another ad until this one ends.
    /// </summary>
    public void doubleyourcoins()
    {
        if(isbtnpresedR == false)
        {
            isbtnpresedR = true;
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                dummyimage.SetActive(true);
                NetText.SetActive(true);
                Adtext.SetActive(false);
                StartCoroutine(DeActiveImage());
            }
            else if (adbool)
            {
                getcoins = 0;
                // The amount to add again is the count fail saved for this run.
                tempcoins = PlayerPrefs.GetInt("levelDiamonds");
                if (Advertisement.IsReady())
                {
                    ShowOptions options = new ShowOptions();
                    options.resultCallback += HandleShowResult;
                    Advertisement.Show(options);
                    AnalyticsEvent.AdStart();

                }
               else if (Admob.Instance().isInterstitialReady())
                {
                    isrewardedplayingR = false;
                    Admob.Instance().showInterstitial();
                    Admob.Instance().loadInterstitial();
                    // The handler is added on every show and removed on close, so it runs once.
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

    }
    /// <summary>
    /// Shows an ad to continue a failed level. Unity Ads respawns through HandleShowResult1 after
    /// the ad. With AdMob, the ad shows and the respawn starts in the same press, but only on even
    /// counts: the first ready press shows it, the second only counts, the third shows again.
    /// Unlike doubleyourcoins, there is no guard against repeat presses.
    /// </summary>
    public void respawn()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            dummyimage.SetActive(true);
            NetText.SetActive(true);
            Adtext.SetActive(false);
            StartCoroutine(DeActiveImage1());
        }
        else if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback += HandleShowResult1;
            Advertisement.Show(options);
            AnalyticsEvent.AdStart();
        }
        else if (Admob.Instance().isInterstitialReady())
        {
            if (Admobcount % 2 == 0)
            {
                Admob.Instance().showInterstitial();
                Admob.Instance().loadInterstitial();
                BirdParticleS.SetActive(false);
                rings[ringindex].SetActive(true);
                foreach (var item in GameManager.instance.topborder)
                {
                    item.SetActive(false);
                }
                StartCoroutine(counting());
            }
            Admobcount++;
        }
        else
        {
            dummyimage.SetActive(true);
            NetText.SetActive(false);
            Adtext.SetActive(true);
            StartCoroutine(DeActiveImage1());
            StopCoroutine(counting());
        }
    }

    /// <summary>
    /// Adds one coin every 0.23 s through Invoke until tempcoins reaches 0, then stores the sum
    /// once. With 5 coins in the run, fail has already raised "Totalcoins" from 100 to 105; the
    /// label counts 106 to 110 and 110 is saved. Clearing adbool allows one doubling per scene
    /// load.
    /// </summary>
    public void getcoinsafterAd()
    {
        if (tempcoins > 0)
        {
            doublecoinbool = true;
            tempcoins--;
            getcoins++;
            abovecointext.text = (PlayerPrefs.GetInt("Totalcoins") + getcoins).ToString();
            coinmoveimg.SetActive(true);
            coinmoveimg.GetComponent<DOTweenAnimation>().DORestart();
            Invoke("getcoinsafterAd", 0.23f);
        }
        else
        {
            doublecoinbool = false;
            adbool = false;
            coinmoveimg.SetActive(false);
            isbtnpresedR = false;
            PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt("Totalcoins") + PlayerPrefs.GetInt("levelDiamonds"));

        }
    }
    /// <summary>
    /// Brings the bird and ring back, hides the top border and starts the 3-2-1 countdown that
    /// restarts the rope.
    /// </summary>
    public void getrespawn()
    {
        BirdParticleS.SetActive(false);
        rings[ringindex].SetActive(true);
        foreach (var item in GameManager.instance.topborder)
        {
            item.SetActive(false);
        }
        StartCoroutine(counting());

    }

    /// <summary>
    /// A finished or skipped Unity ad grants the doubling; a failed one only frees the button for
    /// another press.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                getcoinsafterAd();
                AnalyticsEvent.AdComplete();
                break;
            case ShowResult.Skipped:
                getcoinsafterAd();
                AnalyticsEvent.AdComplete();
                break;
            case ShowResult.Failed:
                isbtnpresedR = false;
                break;
        }
    }

    /// <summary>
    /// Removes itself on close so it runs once per show. isrewardedplayingR keeps the grant to one
    /// call, and the next interstitial is loaded. A failed load frees the button.
    /// </summary>
    void interstitialHandler(string eventName, string message)
    {
        if (eventName == AdmobEvent.onAdClosed)
        {
            Admob.Instance().interstitialEventHandler -= interstitialHandler;
            if (isrewardedplayingR == false)
            {
                isrewardedplayingR = true;
                getcoinsafterAd();
            }
            Admob.Instance().loadInterstitial();
        }
        if (eventName == AdmobEvent.onAdFailedToLoad)
        {
            isbtnpresedR = false;
        }
    }

    /// <summary>
    /// A finished or skipped Unity ad respawns the bird; a failed one leaves the fail panel open.
    /// </summary>
    private void HandleShowResult1(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                getrespawn();
                AnalyticsEvent.AdComplete();
                break;
            case ShowResult.Skipped:
                getrespawn();
                AnalyticsEvent.AdComplete();
                break;
            case ShowResult.Failed:
                break;
        }
    }
    /// <summary>
    /// Closes the fail panel, brings the bird back and shows 3, 2 and 1 for 0.9, 0.6 and 0.3 s.
    /// With the 0.2 s waits before and in countdown, the rope moves about 2.2 s after the respawn.
    /// </summary>
    IEnumerator counting()
    {
        yield return new WaitForSeconds(0.2f);
        three.SetActive(true);
        failpanel.SetActive(false);
        birds[birdindex].SetActive(true);
        yield return new WaitForSeconds(0.9f);
        three.SetActive(false);
        two.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        two.SetActive(false);
        one.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        one.SetActive(false);
        StartCoroutine(countdown());
    }
    /// <summary>
    /// Countdown digits after a hit, about 2.2 s in all. It covers the 3 s pause in resumeAfterHit, but does
    /// not restart the rope.
    /// </summary>
    IEnumerator countingGO()
    {
        yield return new WaitForSeconds(0.1f);
        three.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        three.SetActive(false);
        two.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        two.SetActive(false);
        one.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        one.SetActive(false);
    }
    /// <summary>
    /// Resumes the run at the spawn point. health is not changed, so a respawned run at zero health
    /// fails on its next hit.
    /// </summary>
    IEnumerator countdown()
    {
        yield return new WaitForSeconds(0.2f);
        shouldRopeMove = true;
        isfail = false;
        transform.position = originalpos;
    }
    /// <summary>
    /// Closing the shop offer opens the reward panel when giftpanel left show set, and the complete
    /// panel otherwise. The top border comes back 9 s later.
    /// </summary>
    public void backshopapnel()
    {
        GOTOSHOPPANEL.SetActive(false);//added special offer
        coinpanelbtn.SetActive(true);
        GameManager.forspecialoffer = false; //..for special timer
        if (show)
        {
            Diamondrewardpanel.SetActive(true);
            StartCoroutine(fillanim());
            coinpanelbtn.SetActive(false);
            gmobj.changeTopImage(4);
            show = false;
        }
        else
        {
            completepanel.SetActive(true);
            gmobj.changeTopImage(2);
        }
        Invoke("TOPlate", 9f);
    }
    /// <summary>
    /// Same follow-up as backshopapnel for the rating panel. Rateus also calls it 1 s after opening
    /// the link.
    /// </summary>
    public void backfromrateus()
    {
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        }
        Rateuspanel.SetActive(false);
        coinpanelbtn.SetActive(true);
        if (show)
        {
            Diamondrewardpanel.SetActive(true);
            StartCoroutine(fillanim());
            coinpanelbtn.SetActive(false);
            gmobj.changeTopImage(4);
            show = false;
        }
        else
        {
            completepanel.SetActive(true);
            gmobj.changeTopImage(2);
        }
        Invoke("TOPlate", 9f);
    }

    /// <summary>
    /// Turns every top border item back on; many panels schedule it 9 s after they open.
    /// </summary>
    void TOPlate()
    {
        foreach (var item in GameManager.instance.topborder)
        {
            item.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the rating link after 0.2 s and closes the rating panel 1 s after the press.
    /// </summary>
    public void Rateus()
    {
        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
            SoundMenager.Singlton.StopSound(SoundGame.parrot);
        }
        StartCoroutine(rateuslink());
        Invoke("backfromrateus", 1f);
    }
    IEnumerator rateuslink()
    {
        yield return new WaitForSeconds(0.2f);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.tordalio.flyingbird.games.free");
    }
    //...........added for special offer.............//


    IEnumerator DeActiveImage()
    {
        yield return new WaitForSeconds(2f);
        isbtnpresedR = false;
        dummyimage.SetActive(false);
    }
    /// <summary>
    /// Same delay for the respawn message; respawn has no press guard to reset.
    /// </summary>
    IEnumerator DeActiveImage1()
    {
        yield return new WaitForSeconds(2f);

        dummyimage.SetActive(false);
    }
    /// <summary>
    /// Closes the shop offer 2 s after an in-app purchase through the same path as its back button.
    /// </summary>
    public void inappsepcialoffer()
    {
        Invoke("backshopapnel", 2f);
    }
}
