using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class specialofferTimerText : MonoBehaviour
{
    public float minutes, seconds;
    public static bool timer, check;
    private static specialofferTimerText instance = null;

    public static specialofferTimerText Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// A copy created by reloading the scene destroys itself and returns before DontDestroyOnLoad,
    /// so only the first copy persists.
    /// </summary>
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        // timer is static, so the countdown is set up at most once per app run. It is skipped
        // entirely once "specialoffer" is 1.
        if (!timer)
        {
            if (PlayerPrefs.GetInt("specialoffer") != 1)
            {
                StartCoroutine(timestart());
            }
            timer = true;
            check = true;
        }
    }

    /// <summary>
    /// Ticks once a second by starting a new copy of itself. With minutes 1 and seconds 0, one tick
    /// gives minutes 0 and seconds 59. No new copy starts once both are zero.
    /// </summary>
    IEnumerator timestart()
    {
        yield return new WaitForSeconds(1f);
        if (seconds > 0)
        {
            seconds--;
        }
        else if (seconds <= 0 && minutes >= 1)
        {
            seconds = 59f;
            minutes = minutes - 1f;
        }
        if (minutes == 0f && seconds == 0f)
        {
            StopCoroutine(timestart());
        }
        else
        {
            StartCoroutine(timestart());
        }
    }
}
