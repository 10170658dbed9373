/*
 * Runs a coin-prize wheel. startMove charges a free spin or 50 coins, resets the spin state and
 * starts the start coroutine, which turns wheelModel in small steps, speeding up and then slowing
 * by a random amount until it halts. OnTriggerEnter2D keeps the tag of the last segment touched,
 * and reward turns it into a prize that ADDCOINS counts onto the label five at a time. The statics
 * withoutanimbool, getrange and returnboolwheel let BACKSPIN credit the whole prize at once when
 * the panel closes mid-count, without ADDCOINS crediting it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class wheel : MonoBehaviour
{
    string selected;
    public float reducer;

    public float multiplier = 1;
    bool round1;
    public bool isStopped;
    public Text coinstxt;
    int temp, range, coin;
    public GameObject[] chesscoins;
    public Text NOTENOUGHCOINSPANEL, guidetext;
    public GameObject spinin50, SPINBTN, SPINPANEL, guidepanel;
    public static bool returnboolwheel;
    public static bool withoutanimbool = false;
    public static int getrange;
    void Start()
    {
        // Cleared so a count left unfinished from an earlier opening is not credited by BACKSPIN;
        // the reducer drawn below is replaced by reSetSpinner before every spin.
        withoutanimbool = false;
        if (PlayerPrefs.GetInt("FREESPIN") == 1)
        {
            spinin50.SetActive(false);
            SPINBTN.SetActive(true);
            guidepanel.SetActive(true);
            guidetext.text = "Congratulation!! You Got A Free Spin.";
        }
        else
        {
            guidepanel.SetActive(true);
            guidetext.text = "spent 50 coins to get spin!!";
        }
        coinstxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        reducer = Random.Range(0.01f, 0.5f);

    }


    public void OnTriggerEnter2D(Collider2D col)
    {
        // Overwritten on every entry, so when the wheel halts this holds the tag of the last
        // collider to enter, which reward reads.
        selected = col.gameObject.tag;
    }




    public void okbtn()
    {
        guidepanel.SetActive(false);
    }

    public void startMove(GameObject wheelModel)
    {
        if (othersound.slidval > 0) { SoundMenager.Singlton.PlaySound(SoundGame.Button); }

        // A free spin takes priority over coins and is consumed only after the spin coroutine has
        // started.
        if (PlayerPrefs.GetInt("FREESPIN") == 1)
        {
            if (othersound.slidval > 0) { SoundMenager.Singlton.PlaySound(SoundGame.wheelslow); }
            SPINBTN.SetActive(false);
            spinin50.GetComponent<Button>().interactable = false;
            spinin50.SetActive(true);
            reSetSpinner();
            StartCoroutine(start(wheelModel));

            PlayerPrefs.SetInt("FREESPIN", 0);
        }
        else if (PlayerPrefs.GetInt("Totalcoins") >= 50)
        {
            if (othersound.slidval > 0) { SoundMenager.Singlton.PlaySound(SoundGame.wheelslow); }
            // Example: 120 coins becomes 70 and is stored before the spin, so the fee stays paid
            // whatever the wheel lands on.
            coin = PlayerPrefs.GetInt("Totalcoins") - 50;
            coinstxt.text = coin.ToString();
            PlayerPrefs.SetInt("Totalcoins", coin);
            reSetSpinner();
            StartCoroutine(start(wheelModel));
            spinin50.GetComponent<Button>().interactable = false;
            spinin50.SetActive(true);
            SPINBTN.SetActive(false);

        }
        else
        {
            NOTENOUGHCOINSPANEL.text = "NOT ENOUGH COINS!!!";
            StartCoroutine(NOTENOUGHTTEXTFALSE());
            spinin50.SetActive(true);
            SPINBTN.SetActive(false);
        }

    }
    IEnumerator NOTENOUGHTTEXTFALSE()
    {

        yield return new WaitForSeconds(2f);
        // With 50 or more coins the prompt returns; below that, a DANGER landing keeps the
        // no-coins line and anything else shows the shortage line.
        if (PlayerPrefs.GetInt("Totalcoins") >= 50)
        {
            NOTENOUGHCOINSPANEL.text = "spent 50 coins to spin.";
        }
        else if (selected == "DANGER")
        {
            NOTENOUGHCOINSPANEL.text = "No Coins!!!";
        }
        else if (PlayerPrefs.GetInt("Totalcoins") < 50)
        {
            NOTENOUGHCOINSPANEL.text = "NOT ENOUGH COINS!!!";
        }
        else
        {
            NOTENOUGHCOINSPANEL.text = string.Empty;
        }
    }
    /// <summary>
    /// One step every 0.01 s: rotate by multiplier degrees, then adjust. From 1 it grows by 0.2 a
    /// step, about 145 steps to reach 30, where round1 flips and each step subtracts reducer; with
    /// reducer 0.25 it falls to zero in about 120 steps. The first step finding multiplier at or
    /// below zero stops both wheel sounds, calls reward and ends the chain.
    /// </summary>
    IEnumerator start(GameObject wheelModel)
    {

        if (multiplier > 0)
        {
            wheelModel.transform.Rotate(Vector3.forward, 1 * multiplier);
        }
        else
        {
            isStopped = true;
            SoundMenager.Singlton.StopSound(SoundGame.wheelslow);
            SoundMenager.Singlton.StopSound(SoundGame.wheelfast);
            reward();
            // Cleared after reward starts ADDCOINS, which reads it only when counting ends, so it
            // sees false unless BACKSPIN sets it in between.
            returnboolwheel = false;
        }

        if (multiplier < 30 && round1 == false)
        {
            multiplier += 0.2f;
        }
        else
        {
            round1 = true;
        }

        if (round1 == true && multiplier > 0)
        {
            multiplier = multiplier - reducer;
        }

        yield return new WaitForSeconds(0.01f);

        if (isStopped == false)
        {
            StartCoroutine(start(wheelModel));
        }
    }

    /// <summary>
    /// Must run before start: a finished spin leaves isStopped true and multiplier at or below
    /// zero, so start would stop at once and call reward again.
    /// </summary>
    void reSetSpinner()
    {
        multiplier = 1;
        reducer = Random.Range(0.03f, 0.5f);

        round1 = false;
        isStopped = false;
    }
    public void reward()
    {
        // Any tag other than these four grants nothing. For coin prizes getrange keeps the full
        // amount for BACKSPIN while range counts down in ADDCOINS.
        if (selected == "DANGER")
        {
            NOTENOUGHCOINSPANEL.text = "No Coins!!!";
            spinin50.GetComponent<Button>().interactable = true;
            StartCoroutine(NOTENOUGHTTEXTFALSE());
            StartCoroutine(guide());
        }
        else if (selected == "25COINS")
        {
            range = 25;
            getrange = range;
            temp = PlayerPrefs.GetInt("Totalcoins");
            withoutanimbool = true;
            StartCoroutine(ADDCOINS());
        }
        else if (selected == "50COINS")
        {
            range = 50;
            getrange = range;
            temp = PlayerPrefs.GetInt("Totalcoins");
            withoutanimbool = true;
            StartCoroutine(ADDCOINS());

        }
        else if (selected == "100COINS")
        {
            range = 100;
            getrange = range;
            temp = PlayerPrefs.GetInt("Totalcoins");
            withoutanimbool = true;
            StartCoroutine(ADDCOINS());
        }
    }
    IEnumerator guide()
    {
        // After a DANGER result the no-coins line stays 2.2 s, then the prompt shows until
        // NOTENOUGHTTEXTFALSE rewrites it by balance two seconds later.
        yield return new WaitForSeconds(2.2f);
        NOTENOUGHCOINSPANEL.text = "spent 50 coins to spin.";
        StartCoroutine(NOTENOUGHTTEXTFALSE());
    }
    /// <summary>
    /// Example: a 25 prize from 100 shows 105, 110, 115, 120, 125, about 0.2 s apart; at range 0 it
    /// stores 125 unless BACKSPIN already credited the prize and set returnboolwheel.
    /// </summary>
    IEnumerator ADDCOINS()
    {

        yield return new WaitForSeconds(0.1f);
        chesscoins[0].SetActive(true);
        chesscoins[1].SetActive(true);
        if (range > 0)
        {
            range = range - 5;
            temp = temp + 5;
            coinstxt.text = temp.ToString();
            chesscoins[1].GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
            if (othersound.slidval > 0) { SoundMenager.Singlton.PlaySound(SoundGame.chest); }
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(ADDCOINS());
        }
        else
        {
            if (returnboolwheel == false)
            {
                PlayerPrefs.SetInt("Totalcoins", temp);
                withoutanimbool = false;
            }
            SoundMenager.Singlton.StopSound(SoundGame.chest);
            chesscoins[1].GetComponent<DG.Tweening.DOTweenAnimation>().DOPause();
            chesscoins[0].SetActive(false);
            chesscoins[1].SetActive(false);
            spinin50.GetComponent<Button>().interactable = true;
            NOTENOUGHCOINSPANEL.text = "spent 50 coins to spin.";
            StartCoroutine(NOTENOUGHTTEXTFALSE());
        }
    }
    public void BACKSPIN()
    {
        MainMenuScript.instance.assigningOrder(0, 0);

        if (othersound.slidval > 0)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.Button);
            SoundMenager.Singlton.StopSound(SoundGame.wheelfast);
            SoundMenager.Singlton.StopSound(SoundGame.wheelslow);
            SoundMenager.Singlton.StopSound(SoundGame.chest);
        }
        if (PlayerPrefs.GetInt("Totalcoins") >= 50)
        {
            NOTENOUGHCOINSPANEL.text = "spent 50 coins to spin.";
        }
        else
        {
            NOTENOUGHCOINSPANEL.text = string.Empty;
        }
        spinin50.GetComponent<Button>().interactable = true;
        // Closing mid-count adds the whole prize to the stored balance, which ADDCOINS has not yet
        // updated, and returnboolwheel keeps ADDCOINS from storing its own total afterwards.
        if (withoutanimbool == true)
        {
            PlayerPrefs.SetInt("Totalcoins", PlayerPrefs.GetInt("Totalcoins") + getrange);
            returnboolwheel = true;
            withoutanimbool = false;
        }
        coinstxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        chesscoins[0].SetActive(false);
        chesscoins[1].SetActive(false);
        SPINPANEL.SetActive(false);
        MainMenuScript.instance.diamondTxt.text = PlayerPrefs.GetInt("Totalcoins").ToString();
        Rewards.singleton.freespin.SetActive(false);
        MainMenuScript.instance.changeTopImage(0);
    }
}
