/*
 * Keeps a daily-login streak in PlayerPrefs under the keys PlayDate, Day, Totalcoins and GameJoin.
 * It also shows the reward panel and credits claimed coins. joiningReward stores yesterday as
 * PlayDate and resets Day to 0, so its immediate call to dailyRewardd sees a one-day gap and opens
 * the panel. getDailyReward adds coins, locks the claim button and starts coincount, which closes
 * the panel through closeDailyreward. Menu ordering and the top image are handed to
 * MainMenuScript.instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class dailyRewardEndless : MonoBehaviour
{
    public GameObject dailyRewardPanel, dailyrewardbtn;
    public GameObject freespin, specialofferpanel;
    public int currentDiamond, day;
    public Text dailyRewardCurrentDiamond, specialoffertxt;
    /// <summary>
    /// This is set in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static dailyRewardEndless singleton;
    int totalcoin, temp;
    public GameObject[] dailyrewardimg, dailyrewardnotimg;
	public static int scount;
	public GameObject[] chesscoins;
	public static bool day11;
    // Start is called before the first frame update
    void Start()
    {
        singleton = this;
        dailyRewardCurrentDiamond.text = PlayerPrefs.GetInt("Totalcoins").ToString();
	}

	public IEnumerator joiningReward()
    {
		// Example: the stored date is yesterday and Day is 0. dailyRewardd then finds a difference
		// of 1, makes day 1 and shows the panel.
		string newStringDate = Convert.ToString(DateTime.Now.AddDays(-1));
		PlayerPrefs.SetString("PlayDate", newStringDate);
		PlayerPrefs.SetInt("GameJoin", 1);
		PlayerPrefs.SetInt("Day", 0);
		currentDiamond = PlayerPrefs.GetInt("Totalcoins");
		dailyRewardd();
		yield return new WaitForSeconds(.6f);
	}

    public void dailyRewardd()
    {
		currentDiamond = PlayerPrefs.GetInt("Totalcoins");
		// PlayDate is written with Convert.ToString and read back with Convert.ToDateTime. Both
		// use the current culture's date format.
		DateTime oldDate = Convert.ToDateTime(PlayerPrefs.GetString("PlayDate"));
		DateTime newDate = DateTime.Now;
		string newStringDate = Convert.ToString(DateTime.Now);
		// Today is saved before the comparison, so a later call on the same calendar day sees a
		// difference of 0.
		PlayerPrefs.SetString("PlayDate", newStringDate);
		day = PlayerPrefs.GetInt("Day");
		TimeSpan difference = newDate.Date.Subtract(oldDate.Date); // For checking what is the defference between date when the user last played the game and the current date

		// Days counts calendar days, so another visit on the same day keeps the streak.
		if (difference.Days == 1)
		{
			day = day + 1;
			// Example: a stored streak of 5 becomes 6 and wraps to 1. That 1 is stored without
			// showing the panel on this visit.
			if (day == 6)
			{
				day = 1;
			}
			else if (day <= 5)
			{
				// The panel opens before Day is saved on the next line. showDailyReward therefore
				// still reads the previous stored Day, which is 0 on the first reward.
				showDailyReward();
			}
			PlayerPrefs.SetInt("Day", day);
			
		}
		else if (difference.Days != 0)
		{
			// A gap of two or more days, or a clock earlier than PlayDate, resets the streak
			// without opening the panel.
			PlayerPrefs.SetInt("Day", 0);
		}
    }

    public void showDailyReward()
    {
		dailyrewardimg[PlayerPrefs.GetInt("Day")].SetActive(true);
		dailyrewardnotimg[PlayerPrefs.GetInt("Day")].SetActive(false);
		dailyRewardCurrentDiamond.text = currentDiamond.ToString();
        dailyRewardPanel.SetActive(true);
		MainMenuScript.instance.assigningOrder(4, 0);
    }

    public void getDailyReward(int reward)
    {
		if (PlayerPrefs.GetInt("Day") == 1)
		{
			if (PlayerPrefs.GetInt("Totalcoins") >= 50)
			{
				day11 = false;
				if (!day11 && SelectionScript.instance != null)
				{
					SelectionScript.instance.LoadGamePlay();
				}
			}
		}
		// The coins are added after the day-1 check, so its 50-coin test uses the balance from
		// before this reward.
		totalcoin = PlayerPrefs.GetInt("Totalcoins") + reward;
		PlayerPrefs.SetInt("Totalcoins", totalcoin);
		dailyRewardCurrentDiamond.text = totalcoin.ToString();
		StartCoroutine(coincount());
		// The claim button is disabled so this panel's reward cannot be taken a second time.
		dailyrewardbtn.GetComponent<Button>().interactable = false;
		dailyrewardbtn.GetComponent<DOTweenAnimation>().DOPause();
	}
	IEnumerator coincount()
	{
		yield return new WaitForSeconds(.2f);
		// This closes the panel once temp is 0 and otherwise checks again 0.2 s later.
		if (temp == 0)
		{
			chesscoins[1].GetComponent<DOTweenAnimation>().DOPause();
			closeDailyreward();
		}
		else
		{
			StartCoroutine(coincount());
		}
	}
	public void closeDailyreward()
    {
		// The chest sound is stopped only when the effects slider is above zero.
		if (othersound.slidval > 0)
			SoundMenager.Singlton.StopSound(SoundGame.chest);
		dailyRewardPanel.SetActive(false);
		MainMenuScript.instance.assigningOrder(0, 0);
		StopCoroutine(coincount());


	}

	public void SPECIALOFFERBACK()
	{
		if (othersound.slidval > 0)
			SoundMenager.Singlton.PlaySound(SoundGame.Button);
		MainMenuScript.instance.assigningOrder(0, 0);
		specialofferpanel.SetActive(false);
		// This restores top image 0 after resetting the menu order to 0,0.
		MainMenuScript.instance.changeTopImage(0);
	}
}
