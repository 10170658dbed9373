/*
 * Runs a two-step picker where the player first chooses a bird, then a ring, before either
 * starting endless play or opening level selection. Arrow buttons cycle through the GameObjects in
 * birdspanel or ringpanel, wrapping at both ends. Each move saves the index to PlayerPrefs and
 * re-runs a lock check. The lock check reads the coin total and per-item ownership flags from
 * PlayerPrefs, shows a price, and starts a coroutine that toggles the Continue, Buy and lock
 * graphics. Buy methods write the new coin total and the ownership flag before calling that check
 * again. Start uses static MainMenuScript flags to choose which screen opens, and several methods
 * adjust the shared Levelselection instance's tempEscLevel, iscoin and top image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class SelectionScript : MonoBehaviour
{
    /// <summary>
    /// Set by the first component to wake; a later copy does not replace it.
    /// </summary>
    public static SelectionScript instance;
    [Space(10)]
    public GameObject[] birdspanel;
    [Space(10)]
    public GameObject[] ringpanel;
    public GameObject ringselectionpanel;
    public GameObject ContinueBtn;
    public GameObject ContinueBtn1;
    public GameObject MODESPANEL;
    public GameObject BuyBtn;
    public GameObject BuyBtn1;
    public GameObject LockImg;
    public GameObject LockImg1;
    public GameObject BirdSelPanel;
    public GameObject RingSelPanel;
    public GameObject loadingpanel;
    public GameObject bselect, rselect;
    /// <summary>
    /// Stays in 0 to birdspanel.Length - 1 because both arrow methods wrap it, and each change is
    /// mirrored to the "birdIndex" PlayerPrefs key.
    /// </summary>
    private int birdIndex;
    private int coins;
    private int ringIndex;
    public Text notEnoughCoinsTxt;
    public Text notEnoughCoinsTxt1;
    public Text cointext;
    public Text locktext;
    public Text locktext1;
    [Space(10)]
    public GameObject birdselectionpanel;
    public GameObject plan2;
    public GameObject birdHpartical;
    public GameObject birdfeather;

    /// <summary>
    /// Shared scratch value for both birdlockcheck and ringlockcheck: 1 means the shown item is
    /// owned.
    /// </summary>
    int ownedFlag;
    /// <summary>
    /// Set when the coin panel is opened from the bird screen. ringcoinplus is the ring-screen
    /// counterpart.
    /// </summary>
    public static bool birdcoinplus;
    public static bool ringcoinplus;
    /// <summary>
    /// Set to true by select() when the ring screen opens.
    /// </summary>
    public static bool coroutinbool;

    //--------------------------------------------------
    public Levelselection levelselectionobj;
    public GameObject nextBtnRingSel;
    public GameObject previousBtnRingSel;

    /// <summary>
    /// Cleared in Start and set in CampaingNEW.
    /// </summary>
    private bool compaingbool = false;
    public GameObject rewardpanel;
  

    //-------------------------------
    protected void Awake()
    {
        // Keeps the first instance. A second component does not overwrite the static, so
        // SelectionScript.instance keeps pointing at the earlier one.
        if (instance == null)
        {
            instance = this;
        }
    }

    //-------------------------------
    void Start()
    {
        // Every visit starts on bird 0 and ring 0, whatever was picked before.
        compaingbool = false;
        birdIndex = 0;
        ringIndex = 0;

        // Hides all bird panels and then shows only the first one, so exactly one is visible.
        foreach (GameObject bird in birdspanel)
        {
            bird.SetActive(false);
        }

        birdspanel[birdIndex].SetActive(true);

        // The coin count is cached here. Buy methods and the lock checks refresh it from
        // PlayerPrefs.
        coins = PlayerPrefs.GetInt("Totalcoins");
        cointext.text = coins.ToString();

        // Saves index 0 for both so later readers of these keys see the defaults until the player
        // moves an arrow.
        PlayerPrefs.SetInt("birdIndex", 0);
        PlayerPrefs.SetInt("ringIndex", 0);


        // With the special offer active, bird 1 and ring 1 are marked owned in PlayerPrefs, so
        // their lock checks later report them as bought.
        if (PlayerPrefs.GetInt("specialoffer") == 1)
        {
            PlayerPrefs.SetInt("birds1", 1);
            if (birdIndex == 1)
            {
                BuyBtn.SetActive(false);
                ContinueBtn.SetActive(true);
                LockImg.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("specialoffer") == 1)
        {
            PlayerPrefs.SetInt("rings1", 1);
            if (ringIndex == 1)
            {
                BuyBtn1.SetActive(false);
                ContinueBtn1.SetActive(true);
                LockImg1.SetActive(false);
         
            }
        }

        //---------------------------------
        if (MainMenuScript.formode)
        {
            // Opened from the modes entry: shows the modes panel, sets top image 0 and clears the
            // flag so it applies only once.
            MODESPANEL.SetActive(true);
            levelselectionobj.changeTopImage(0);
            MainMenuScript.formode = false;
        }

        // Goes straight to the bird screen with the bird select button hidden. The flag is not
        // cleared here.
        if (MainMenuScript.forbirdselection)
        {
            MODESPANEL.SetActive(false);
            BirdSelPanel.SetActive(true);

            bselect.SetActive(false);
            levelselectionobj.changeTopImage(1);
        }
        // Goes straight to the ring screen through select(), which also raises tempEscLevel and
        // resets ringIndex to 0.
        if (MainMenuScript.forringselection)
        {
            MODESPANEL.SetActive(false);
            select();

            rselect.SetActive(false);
            levelselectionobj.changeTopImage(2);
        }
    }


    /// <summary>
    /// Shows Continue and hides Buy and the lock when isbought is true, and does the reverse
    /// otherwise. It runs as a coroutine so the change happens when it resumes rather than inside
    /// the caller.
    /// </summary>
    IEnumerator buyContinueBird(bool isbought)
    {
        // A zero-second wait still suspends the coroutine, so the buttons change after the current
        // call returns.
        yield return new WaitForSeconds(0);
        
        if (isbought == true)
        {
            // When the bird screen was opened directly from the main menu, Continue stays hidden
            // even for an owned bird.
            if(!MainMenuScript.forbirdselection)
            {
                ContinueBtn.SetActive(true);
            }
            
            BuyBtn.SetActive(false);
            LockImg.SetActive(false);
        }
        else
        {
            ContinueBtn.SetActive(false);
            BuyBtn.SetActive(true);
            LockImg.SetActive(true);
        }
    }

    //-------------------------------
    public void birdlockcheck()
    {
        // Reloads coins from PlayerPrefs so the counter reflects a purchase just written by
        // Buybirds.
        coins = PlayerPrefs.GetInt("Totalcoins");
        cointext.text = coins.ToString();
        switch (birdIndex)
        {
            // Bird 0 is free. Setting ownedFlag = 1 makes the check below start the owned
            // coroutine after the not-owned one started here.
            case 0:
                StartCoroutine(buyContinueBird(false));
                ownedFlag = 1;
                break;

            // The price text matches the amount Buybirds deducts for this index: 300, 500 and 1000
            // for birds 1 to 3.
            case 1:
                ownedFlag = PlayerPrefs.GetInt("birds1", 0);
                locktext.text = "300";
                break;

            case 2:
                ownedFlag = PlayerPrefs.GetInt("birds2", 0);
                locktext.text = "500";
                break;

            case 3:
                ownedFlag = PlayerPrefs.GetInt("birds3", 0);
                locktext.text = "1000";
                break;
        }
        // An index outside 0 to 3 keeps the previous ownedFlag value.
        if (ownedFlag == 1)
        {
            StartCoroutine(buyContinueBird(true));
        }
        else
        {
            StartCoroutine(buyContinueBird(false));
        }
    }


    /// <summary>
    /// Charges the price for birdIndex 1 to 3 and marks the bird owned. Index 0 matches no branch,
    /// so nothing happens for it.
    /// </summary>
    public void Buybirds()
    {
        coins = PlayerPrefs.GetInt("Totalcoins");
        
        // All sounds in this class are played only while othersound.slidval is above zero.
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound (SoundGame.Button);
        
        // The branches are separate ifs, but only one can match because nothing inside them
        // changes birdIndex.
        if (birdIndex == 1)
        {
            if (coins >= 300)
            {
                
                coins = coins - 300;
                // The coin total and the flag are written before birdlockcheck, because that check
                // reads both back from PlayerPrefs. Example: 450 coins buying bird 1 leaves 150,
                // and the buttons switch to Continue.
                PlayerPrefs.SetInt("Totalcoins", coins);
                PlayerPrefs.SetInt("birds1", 1);
                birdlockcheck ();

                // Reports the matching achievement as fully complete (100). The callback only logs
                // the outcome.
                Social.ReportProgress ("ACHIEVEMENT_ID_BIRD_2", 100.0f, (bool success) => {
                    if (success)
                        Debug.Log ("humming bird unlock");
                    else
                        Debug.Log ("humming bird unlock Failed");
                });

                AnalyticsEvent.Custom("Bird2BuyBtnPress");
                
                if(othersound.slidval > 0)
                    SoundMenager.Singlton.PlaySound (SoundGame.dailyreward);

                // Turns on the purchase effect. The arrow methods and select() turn it off again.
                birdHpartical.SetActive(true);
                PlayerPrefs.SetInt("hummingbird", 1);
            }
            else
            {
                // Example: 450 coins on bird 2, which costs 500, shows this message and ClearText
                // empties it 1.85 seconds later. Coins and flags are left unchanged.
                notEnoughCoinsTxt.text = "Not Enough Coins!";
                Invoke("ClearText", 1.85f);
            }
        }
        
        if (birdIndex == 2)
        {
            if (coins >= 500)
            {
               
                coins = coins - 500;
                PlayerPrefs.SetInt("Totalcoins", coins);
                PlayerPrefs.SetInt("birds2", 1);
                birdlockcheck ();

                Social.ReportProgress ("ACHIEVEMENT_ID_BIRD_3", 100.0f, (bool success) => {
                    if (success)
                        Debug.Log ("humming bird unlock");
                    else
                        Debug.Log ("humming bird unlock Failed");
                });

                AnalyticsEvent.Custom("Bird3BuyBtnPress");
                //---------------------------
                if(othersound.slidval > 0)
                    SoundMenager.Singlton.PlaySound (SoundGame.dailyreward);
                
                birdHpartical.SetActive(true);
                PlayerPrefs.SetInt("sparrow", 1);
            }
            else
            {
                notEnoughCoinsTxt.text = "Not Enough Coins!";
                Invoke("ClearText", 1.85f);
            }
        }
        if (birdIndex == 3)
        {
            if (coins >= 1000)
            {
                
                coins = coins - 1000;
                PlayerPrefs.SetInt("Totalcoins", coins);
                PlayerPrefs.SetInt("birds3", 1);
                birdlockcheck ();

                Social.ReportProgress ("ACHIEVEMENT_ID_BIRD_4", 100.0f, (bool success) => {
                    if (success)
                        Debug.Log ("humming bird unlock");
                    else
                        Debug.Log ("humming bird unlock Failed");
                });

                AnalyticsEvent.Custom ("Bird4BuyBtnPress");
              //-------------------------------
                if (othersound.slidval > 0)
                    SoundMenager.Singlton.PlaySound(SoundGame.dailyreward);
                
                birdHpartical.SetActive(true);
                PlayerPrefs.SetInt("parrot", 1);
            }
            else
            {
                notEnoughCoinsTxt.text = "Not Enough Coins!";
                Invoke("ClearText", 1.85f);
            }
        }
    }

    //-------------------------------
    public void NextStage()
    {
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        // Moves to the next bird, wrapping to the first one, then refreshes visibility, the saved
        // index, bird sounds and the lock state.
        birdHpartical.SetActive(false);
        birdIndex++;
        // With four panels, index 3 becomes 4, which exceeds 3, so it wraps to 0 and the feather
        // object is shown. Any other step hides it.
        if (birdIndex > birdspanel.Length - 1)
        {
            birdIndex = 0;
            birdfeather.SetActive(true);
        }
        else
        {
            birdfeather.SetActive(false);
        }
        foreach (GameObject bird in birdspanel)
        {   
            bird.SetActive(false);
        }
        birdspanel[birdIndex].SetActive(true);
        // Saved on every move so the chosen bird is available under "birdIndex" after this screen.
        PlayerPrefs.SetInt("birdIndex", birdIndex);

        // Starts the new bird's sound and stops the sounds of its neighbours in the cycle.
        if (birdIndex == 0)
        {

            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.eagle);
                SoundMenager.Singlton.StopSound(SoundGame.hummingbird);
                SoundMenager.Singlton.StopSound(SoundGame.parrot);
            }
        }

        else if(birdIndex == 1)
        {
            
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.hummingbird);
                SoundMenager.Singlton.StopSound(SoundGame.sparrow);
                SoundMenager.Singlton.StopSound(SoundGame.eagle);
            }
        }

        else if(birdIndex == 2)
        {
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.sparrow);
                SoundMenager.Singlton.StopSound(SoundGame.parrot);
                SoundMenager.Singlton.StopSound(SoundGame.hummingbird);
            }
        }
        else if (birdIndex == 3)
        {
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.parrot);
                SoundMenager.Singlton.StopSound(SoundGame.eagle);
                SoundMenager.Singlton.StopSound(SoundGame.hummingbird);
                SoundMenager.Singlton.StopSound(SoundGame.sparrow);
            }
        }
        // Runs last so the buttons match the bird now on screen.
        birdlockcheck();
    }

    //-------------------------
    public void PreviousStage()
    {
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        // Moves to the previous bird with wrap-around, mirroring NextStage.
        birdHpartical.SetActive(false);

        // Going from bird 1 back to 0 shows the feather object, and wrapping from 0 hides it, the
        // reverse of what NextStage does.
        if (birdIndex == 1)
        {
            birdfeather.SetActive(true);
        }
        if (birdIndex == 0)
        {
            birdfeather.SetActive(false);
            // Set to Length so the decrement below lands on the last panel: with four panels, 0
            // becomes 4 and then 3.
            birdIndex = birdspanel.Length;
        }
        birdIndex--;

        foreach (GameObject bird in birdspanel)
        {
            bird.SetActive(false);
        }

        birdspanel[birdIndex].SetActive(true);
        PlayerPrefs.SetInt("birdIndex", birdIndex);

        if (birdIndex == 0)
        {
            
            if (othersound.slidval > 0)
            { 
                SoundMenager.Singlton.StopSound(SoundGame.parrot);
                SoundMenager.Singlton.PlaySound(SoundGame.eagle);
                SoundMenager.Singlton.StopSound(SoundGame.hummingbird);
            }
        }
        else if(birdIndex == 1)
        {
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.StopSound(SoundGame.eagle);
                SoundMenager.Singlton.PlaySound(SoundGame.hummingbird); 
                SoundMenager.Singlton.StopSound(SoundGame.sparrow);
            }
        }

        else if(birdIndex == 2)
        {
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.sparrow);
                SoundMenager.Singlton.StopSound (SoundGame.hummingbird);
                SoundMenager.Singlton.StopSound(SoundGame.parrot);
            }
        }
        else if (birdIndex == 3)
        {
            if (othersound.slidval > 0)
            {
                SoundMenager.Singlton.StopSound(SoundGame.sparrow);
                SoundMenager.Singlton.PlaySound(SoundGame.parrot);
                SoundMenager.Singlton.StopSound(SoundGame.hummingbird);
                SoundMenager.Singlton.StopSound(SoundGame.eagle);
            }
        }
        birdlockcheck();
    }

    //-----------------------------------
    public void backtobirdspanel()
    {
        // Undoes one level of the escape depth that select() added, and leaves the coin-panel
        // mode.
        levelselectionobj.iscoin = false;
        levelselectionobj.tempEscLevel--;
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        // A ring screen opened directly from the main menu has no bird step to return to, so the
        // main menu scene is loaded instead.
        if (MainMenuScript.forringselection)
        {
            StartCoroutine(BackToMain());
        }
        else
        {
            levelselectionobj.changeTopImage(1);
            foreach (GameObject top in Levelselection.instance.topborder)
            {
                top.SetActive(true);
            }
            birdselectionpanel.SetActive(true);
            ringselectionpanel.SetActive(false);
            
            // birdIndex goes back to 0 and is saved; ringIndex is not reset.
            birdIndex = 0;
            PlayerPrefs.SetInt("birdIndex", birdIndex);
            foreach (GameObject ring in ringpanel)
            {
                ring.SetActive(false);
            }
            foreach (GameObject bird in birdspanel)
            {
                bird.SetActive(false);
            }
            birdspanel[birdIndex].SetActive(true);
            birdlockcheck();

        } 
    }

    //----------------------------------------------------------------
    void ClearText()
    {
        // Called through Invoke by name, so renaming it breaks the delayed clear.
        notEnoughCoinsTxt.text = string.Empty;
    }

    //-----------------------------------------------
    public void birdplus()
    {
        // Opens the shared coin panel from the bird screen. Top image 3 is the one used for the
        // coin panel here.
        levelselectionobj.iscoin = true;
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        Levelselection.returnbool = false;
        birdcoinplus = true;
        levelselectionobj.changeTopImage(3);
        Levelselection.instance.coinpanel.SetActive(true);
    }

    //--------------------------------
    #region RingSection
    public void ringlockcheck()
    {
        // Same flow as birdlockcheck, for rings: reloads coins, then looks up the ownership flag
        // and price for ringIndex.
        coins = PlayerPrefs.GetInt("Totalcoins");
        cointext.text = coins.ToString();
        switch (ringIndex)
        {
            // Ring 0 is free and ends up marked as owned, in the same way as bird 0.
            case 0:
                ownedFlag = 1;
                StartCoroutine(buyContinueRing(false));
                break;

            // Prices match Buyrings: 150, 200, 300, 500, 700 and 1000 for rings 1 to 6.
            case 1:
                ownedFlag = PlayerPrefs.GetInt("rings1", 0);
                locktext1.text = "150";
                break;

            case 2:
                ownedFlag = PlayerPrefs.GetInt("rings2", 0);
                locktext1.text = "200";
                break;

            case 3:
                ownedFlag = PlayerPrefs.GetInt("rings3", 0);
                locktext1.text = "300";
                break;

            case 4:
                ownedFlag = PlayerPrefs.GetInt("rings4", 0);
                locktext1.text = "500";
                break;

            case 5:
                ownedFlag = PlayerPrefs.GetInt("rings5", 0);
                locktext1.text = "700";
                break;

            case 6:
                ownedFlag = PlayerPrefs.GetInt("rings6", 0);
                locktext1.text = "1000";
                break;
        }
        if (ownedFlag == 1)
        {
            StartCoroutine(buyContinueRing(true));
        }
        else
        {
            StartCoroutine(buyContinueRing(false));
        }
    }

    //----------------------
    public void NextStage1()
    {
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        // Example with seven panels: index 6 becomes 7, which exceeds 6, so it wraps to 0.
        ringIndex++;
        if (ringIndex > ringpanel.Length - 1)
        {
            ringIndex = 0;
        }
        foreach (GameObject ring in ringpanel)
        {
            ring.SetActive(false);
        }
        ringpanel[ringIndex].SetActive(true);
        PlayerPrefs.SetInt("ringIndex", ringIndex);
        ringlockcheck();
        

    }

    //--------------------------------
    public void PreviousStage1()
    {
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        if (ringIndex == 0)
        {
            // From ring 0, jumps to Length so the decrement lands on the last ring.
            ringIndex = ringpanel.Length;
        }
        ringIndex--;
        foreach (GameObject ring in ringpanel)
        {
            ring.SetActive(false);
        }
        ringpanel[ringIndex].SetActive(true);
        PlayerPrefs.SetInt("ringIndex", ringIndex);
        ringlockcheck();
        
    }

    //--------------------------
    public void Buyrings()
    {
        // Charges the price for ringIndex 1 to 6, writes the new total and the "ringsN" flag, then
        // re-runs ringlockcheck, which reads them back. Ring 0 matches no branch.
        coins = PlayerPrefs.GetInt("Totalcoins");
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        if (ringIndex == 1)
        {
            if (coins >= 150)
            {
                coins = coins - 150;
                // Example: 250 coins buying ring 2 for 200 leaves 50, and Continue replaces Buy.
                PlayerPrefs.SetInt("Totalcoins", coins);
                PlayerPrefs.SetInt("rings1", 1);
                ringlockcheck();
                AnalyticsEvent.Custom("Hoop2BuyBtnPress");
                
                if(othersound.slidval > 0)
                    SoundMenager.Singlton.PlaySound(SoundGame.dailyreward);
            }
            else
            {
                // Shown in the ring screen's own text, which is cleared by ClearText1 after 1.85
                // seconds.
                notEnoughCoinsTxt1.text = "Not Enough Coins!";
                Invoke("ClearText1", 1.85f);
            }
        }
        if (ringIndex == 2)
        {
            if (coins >= 200)
            {
                coins = coins - 200;
                PlayerPrefs.SetInt("Totalcoins", coins);
                PlayerPrefs.SetInt("rings2", 1);
                ringlockcheck();
                AnalyticsEvent.Custom("Hoop3BuyBtnPress");

                if (othersound.slidval > 0)
                    SoundMenager.Singlton.PlaySound(SoundGame.dailyreward);
            }
            else
            {
                notEnoughCoinsTxt1.text = "Not Enough Coins!";
                Invoke("ClearText1", 1.85f);
            }
        }
        if (ringIndex == 3)
        {
            if (coins >= 300)
            {
                coins = coins - 300;
                PlayerPrefs.SetInt("Totalcoins", coins);
                PlayerPrefs.SetInt("rings3", 1);
                ringlockcheck();
                AnalyticsEvent.Custom("Hoop4BuyBtnPress");

                if (othersound.slidval > 0)
                    SoundMenager.Singlton.PlaySound(SoundGame.dailyreward);
            }
            else
            {
                notEnoughCoinsTxt1.text = "Not Enough Coins!";
                Invoke("ClearText1", 1.85f);
            }
        }
        if (ringIndex == 4)
        {
            if (coins >= 500)
            {
                coins = coins - 500;
                PlayerPrefs.SetInt("Totalcoins", coins);
                PlayerPrefs.SetInt("rings4", 1);
                ringlockcheck();
                AnalyticsEvent.Custom("Hoop5BuyBtnPress");

                if (othersound.slidval > 0)
                    SoundMenager.Singlton.PlaySound(SoundGame.dailyreward);
            }
            else
            {
                notEnoughCoinsTxt1.text = "Not Enough Coins!";
                Invoke("ClearText1", 1.85f);
            }
        }
        if (ringIndex == 5)
        {
            if (coins >= 700)
            {
                coins = coins - 700;
                PlayerPrefs.SetInt("Totalcoins", coins);
                PlayerPrefs.SetInt("rings5", 1);
                ringlockcheck();
                AnalyticsEvent.Custom("Hoop6BuyBtnPress");

                if (othersound.slidval > 0)
                    SoundMenager.Singlton.PlaySound(SoundGame.dailyreward);
            }
            else
            {
                notEnoughCoinsTxt1.text = "Not Enough Coins!";
                Invoke("ClearText1", 1.85f);
            }
        }
        if (ringIndex == 6)
        {
            if (coins >= 1000)
            {
                coins = coins - 1000;
                PlayerPrefs.SetInt("Totalcoins", coins);
                PlayerPrefs.SetInt("rings6", 1);
                ringlockcheck();
                AnalyticsEvent.Custom("Hoop7BuyBtnPress");

                if (othersound.slidval > 0)
                    SoundMenager.Singlton.PlaySound(SoundGame.dailyreward);
            }
            else
            {
                notEnoughCoinsTxt1.text = "Not Enough Coins!";
                Invoke("ClearText1", 1.85f);
            }
        }
    }

    //-----------------------
    public void backfromlevelselection()
    {
        // Returns from the bird or ring screens to the modes panel: resets tempEscLevel to 1,
        // selects top image 0 and hides every bird and ring panel.
        levelselectionobj.iscoin = false;
        levelselectionobj.tempEscLevel = 1;
        levelselectionobj.changeTopImage(0);
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        Levelselection.instance.levelselectionpanel.SetActive(false);
        MODESPANEL.SetActive(true);
        plan2.SetActive(true);
        ringselectionpanel.SetActive(false);
        foreach (GameObject top in Levelselection.instance.topborder)
        {
            top.SetActive(true);
        }

        foreach (GameObject bird in birdspanel)
        {
            bird.SetActive(false);
        }
        foreach (GameObject ring in ringpanel)
        {
            ring.SetActive(false);
        }
    }

    //--------------------
    public void select()
    {
        // Moves from the bird screen to the ring screen, raising the escape depth that
        // backtobirdspanel lowers again.
        levelselectionobj.tempEscLevel++;
        coroutinbool = true; 

        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);

        birdHpartical.SetActive(false);
        levelselectionobj.changeTopImage(2);
        birdselectionpanel.SetActive(false);
        plan2.SetActive(true);
        ringselectionpanel.SetActive(true);
        // Every visit to the ring screen starts on ring 0. birdIndex is kept, so the chosen bird
        // is preserved.
        ringIndex = 0;
        PlayerPrefs.SetInt("ringIndex", ringIndex);
        foreach (GameObject bird in birdspanel)
        {
            bird.SetActive(false);
        }

        foreach (GameObject ring in ringpanel)
        {
            ring.SetActive(false);
        }
        ringpanel[ringIndex].SetActive(true);
        ringlockcheck();

        // Records which bird was confirmed. An index outside 0 to 3 sends no event.
        if (birdIndex == 0)
        {
            AnalyticsEvent.Custom("Bird1SelBtnPress");
        }
        else if (birdIndex == 1)
        {
            AnalyticsEvent.Custom("Bird2SelBtnPress");
        }
        else if (birdIndex == 2)
        {
            AnalyticsEvent.Custom("Bird3SelBtnPress");
        }
        else if (birdIndex == 3)
        {
            AnalyticsEvent.Custom("Bird4SelBtnPress");
        }
    }

    //------------------------------------------
    IEnumerator buyContinueRing(bool isbought)
    {
        // Ring version of buyContinueBird, using the second set of buttons and the
        // forringselection flag.
        yield return new WaitForSeconds(0);
        if (isbought == true)
        {
            if(!MainMenuScript.forringselection)
            {   
                ContinueBtn1.SetActive(true);
            }
          
            BuyBtn1.SetActive(false);
            LockImg1.SetActive(false);
        }
        else
        {
            ContinueBtn1.SetActive(false);
            BuyBtn1.SetActive(true);
            LockImg1.SetActive(true);
        }
    }

    //--------------------------
    void ClearText1()
    {
        notEnoughCoinsTxt1.text = string.Empty;
    }
    // Rings Section coin Plus. 
    public void coinringplus()
    {
        // Ring-screen counterpart of birdplus, setting ringcoinplus instead of birdcoinplus.
        levelselectionobj.iscoin = true;
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        Levelselection.returnbool = false;
        levelselectionobj.changeTopImage(3);
        Levelselection.instance.coinpanel.SetActive(true);
        ringcoinplus = true;
    }
    #endregion

    //---------------------------------
    public void Back()
    {
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
        // Loads the main menu scene through the same coroutine as the ring-screen back path.
        StartCoroutine(BackToMain());
    }

    //-----------------------------
    IEnumerator BackToMain()
    {
        // The coroutine yields until the asynchronous load has finished. The scene name must be in
        // the build's scene list.
        AsyncOperation async = SceneManager.LoadSceneAsync("MainMenu");
        yield return async;
    }

    //-------------------------
    public void CampaingNEW()
    {
        // Switches to campaign mode and opens level selection with the top borders hidden.
        compaingbool = true;
        GameManager.isendless = false;
        foreach (GameObject top in Levelselection.instance.topborder)
        {
            top.SetActive(false);
        }
        Levelselection.instance.levelselectionpanel.SetActive(true);


        // Campaign always uses bird 0 and ring 0, both in the fields and in PlayerPrefs.
        birdIndex = 0;
        ringIndex = 0;
        PlayerPrefs.SetInt("birdIndex", 0);
        PlayerPrefs.SetInt("ringIndex", 0);

    }

    //---------------------------------------------------

    public void LoadGamePlay()
    {
        // Endless mode shows the loading panel and starts the timed text sequence that loads the
        // "Level" scene. Otherwise the level selection panel opens.
        levelselectionobj.tempEscLevel++;
        if (othersound.slidval > 0)
            SoundMenager.Singlton.PlaySound(SoundGame.Button);

        if (GameManager.isendless)
        {
            levelselectionobj.isLoadingLevel = true;
            loadingpanel.SetActive(true);
            foreach (GameObject top in Levelselection.instance.topborder)
            {
                top.SetActive(false);
            }
            StartCoroutine(loadingtext());
        }
        if (!GameManager.isendless)
        {
            foreach (GameObject top in Levelselection.instance.topborder)
            {
                top.SetActive(false);
            }
            Levelselection.instance.levelselectionpanel.SetActive(true);
        }
        // Records which ring was confirmed. An index outside 0 to 6 sends no event.
        if (ringIndex == 0)
        {
            AnalyticsEvent.Custom("Hoop1SelBtnPress");
        }
        else if (ringIndex == 1)
        {
            AnalyticsEvent.Custom("Hoop2SelBtnPress");
        }
        else if (ringIndex == 2)
        {
            AnalyticsEvent.Custom("Hoop3SelBtnPress");
        }
        else if (ringIndex == 3)
        {
            AnalyticsEvent.Custom("Hoop4SelBtnPress");
        }
        else if (ringIndex == 4)
        {
            AnalyticsEvent.Custom("Hoop5SelBtnPress");
        }
        else if (ringIndex == 5)
        {
            AnalyticsEvent.Custom("Hoop6SelBtnPress");
        }
        else if (ringIndex == 6)
        {
            AnalyticsEvent.Custom("Hoop7SelBtnPress");
        }
    }

    //-------------------------
    IEnumerator loadingtext()
    {
        // Steps through the loading texts on fixed delays of 1.8, 1.5 and 2 seconds, so the scene
        // load starts about 5.3 seconds after LoadGamePlay.
        Levelselection.instance.TIP2.SetActive(true);
        yield return new WaitForSeconds(1.8f);
        Levelselection.instance.initialixingtxt.SetActive(false);
        Levelselection.instance.loadingtxt.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        Levelselection.instance.loadingtxt.SetActive(false);
        Levelselection.instance.gamestarttext.SetActive(true);
        yield return new WaitForSeconds(2f);
        // Starts loading only after the last text has been shown for 2 seconds.
        StartCoroutine(GamePlay());

    }

    //-----------------------------
    IEnumerator GamePlay()
    {
        // Loads the gameplay scene asynchronously. This coroutine finishes when the load does.
        AsyncOperation async = SceneManager.LoadSceneAsync("Level");
        yield return async;
    }
}
