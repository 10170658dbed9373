/*
 * Sells sticks for coins at 100 coins a stick in packs of 5, 10, 20 and 30, all kept in
 * PlayerPrefs. Start seeds Remainningstikes to 200 on the first run, marked by GameStarted, and
 * later shows the TotalSticks balance. Each purchase checks only Totalcoins, then lowers it,
 * raises TotalSticks, lowers Remainningstikes by the pack size and sets fostickpanel to 1. A
 * shortfall shows a message that turnofftext clears a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;

public class stikesscript : MonoBehaviour
{
    public Text stikestext,remtext;
    int tempcoin, tempstikes, templevelstickes;

    void Start()
    {
        // GameStarted reads 0 until set here, so this branch runs once until PlayerPrefs are
        // cleared: it stores the 200 count and shows 00 without reading TotalSticks.
        if (PlayerPrefs.GetInt("GameStarted") != 1)
        {
            PlayerPrefs.SetInt("Remainningstikes", 200);
            PlayerPrefs.SetInt("GameStarted", 1);

            stikestext.text = "00";
        }
        else
        {
            // While sticks remain to buy, the label shows the owned TotalSticks; once
            // Remainningstikes is zero or below it shows 200 instead of the stored total.
            if (PlayerPrefs.GetInt("Remainningstikes") > 0)
            {
                stikestext.text = PlayerPrefs.GetInt("TotalSticks").ToString();
            }
            else
            {
                stikestext.text = "200";
            }
        }
    }
    public void get5stickes()
    {
        // The click plays only while othersound.slidval is above zero and comes before the coin
        // check, so a refused purchase still clicks.
        if (othersound.slidval > 0) { SoundMenager.Singlton.PlaySound(SoundGame.Button); }
        if (PlayerPrefs.GetInt("Totalcoins") >= 500)
        {
            // Example: with 1200 coins and 3 sticks this leaves 700 coins and TotalSticks 8,
            // lowers Remainningstikes by 5, and the label shows 8.
            tempcoin = PlayerPrefs.GetInt("Totalcoins") - 500;
            PlayerPrefs.SetInt("Totalcoins", tempcoin);
            templevelstickes = PlayerPrefs.GetInt("TotalSticks") + 5;
            tempstikes = PlayerPrefs.GetInt("Remainningstikes") - 5;
            PlayerPrefs.SetInt("fostickpanel", 1);
            PlayerPrefs.SetInt("TotalSticks", templevelstickes);
            PlayerPrefs.SetInt("Remainningstikes", tempstikes);
            stikestext.text = templevelstickes.ToString();
        }
        else if (PlayerPrefs.GetInt("Totalcoins") < 500)
        {
            remtext.text = "NOT ENOUGH COINS!!!";
            StartCoroutine(turnofftext());
        }
    }
    /// <summary>
    /// Each shortfall starts its own copy, so after two taps within a second the first copy's timer
    /// clears the text.
    /// </summary>
    IEnumerator turnofftext()
    {
        yield return new WaitForSeconds(1f);
        remtext.text = string.Empty;
    }
    /// <summary>
    /// Same flow as get5stickes at 1000 coins for 10 sticks; here fostickpanel is written after the
    /// stick counts.
    /// </summary>
    public void get10stickes()
    {
        if (othersound.slidval > 0) { SoundMenager.Singlton.PlaySound(SoundGame.Button); }
        if (PlayerPrefs.GetInt("Totalcoins") >= 1000)
        {
            tempcoin = PlayerPrefs.GetInt("Totalcoins") - 1000;
            PlayerPrefs.SetInt("Totalcoins", tempcoin);
            templevelstickes = PlayerPrefs.GetInt("TotalSticks") + 10;
            tempstikes = PlayerPrefs.GetInt("Remainningstikes") - 10;

            PlayerPrefs.SetInt("TotalSticks", templevelstickes);
            PlayerPrefs.SetInt("Remainningstikes", tempstikes);
            PlayerPrefs.SetInt("fostickpanel", 1);
            stikestext.text = templevelstickes.ToString();
        }
        else if (PlayerPrefs.GetInt("Totalcoins") < 1000)
        {
            remtext.text = "NOT ENOUGH COINS!!!";
            StartCoroutine(turnofftext());

        }
    }
    public void get20stickes()
    {
        if (othersound.slidval > 0) { SoundMenager.Singlton.PlaySound(SoundGame.Button); }
        if (PlayerPrefs.GetInt("Totalcoins") >= 2000)
        {
            tempcoin = PlayerPrefs.GetInt("Totalcoins") - 2000;
            PlayerPrefs.SetInt("Totalcoins", tempcoin);
            tempstikes = PlayerPrefs.GetInt("Remainningstikes") - 20;
            templevelstickes = PlayerPrefs.GetInt("TotalSticks") + 20;

            PlayerPrefs.SetInt("TotalSticks", templevelstickes);
            PlayerPrefs.SetInt("Remainningstikes", tempstikes);
            PlayerPrefs.SetInt("fostickpanel", 1);
            stikestext.text = templevelstickes.ToString();
        }
        else if (PlayerPrefs.GetInt("Totalcoins") < 2000)
        {
            remtext.text = "NOT ENOUGH COINS!!!";
            StartCoroutine(turnofftext());
        }
    }
    public void get30stickes()
    {
        if (othersound.slidval > 0) { SoundMenager.Singlton.PlaySound(SoundGame.Button); }
        if (PlayerPrefs.GetInt("Totalcoins") >= 3000)
        {
            tempcoin = PlayerPrefs.GetInt("Totalcoins") - 3000;
            PlayerPrefs.SetInt("Totalcoins", tempcoin);
            tempstikes = PlayerPrefs.GetInt("Remainningstikes") - 30;
            templevelstickes = PlayerPrefs.GetInt("TotalSticks") + 30;

            PlayerPrefs.SetInt("TotalSticks", templevelstickes);
            PlayerPrefs.SetInt("Remainningstikes", tempstikes);
            PlayerPrefs.SetInt("fostickpanel", 1);
            stikestext.text = templevelstickes.ToString();
        }
        else if (PlayerPrefs.GetInt("Totalcoins") < 3000)
        {
            remtext.text = "NOT ENOUGH COINS!!!";
            StartCoroutine(turnofftext());
        }

    }
}
