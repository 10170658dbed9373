/*
 * Moves this object toward Ropeforwardcube each frame at speed once the game has started, while
 * the rope may move and has not failed. Speed starts from speeds indexed by the saved level. In
 * endless mode it rises by speedIncrementratio, first after 30 s and then after delays taken from
 * speedDelayIncrement.
 */
using System.Collections;
using UnityEngine;

public class RopeMover : MonoBehaviour
{
    public static RopeMover instance;
    public Transform Ropeforwardcube;
    public float speed;
    public float[] speeds;
    private int levelno;
    public float[] speedDelayIncrement;
    public float speedIncrementratio = 1;
    public float[] SpeedBarier;
    int barierCrosedNoIndex;
    void Start()
    {
        barierCrosedNoIndex = 0;
        instance = this;
        levelno = PlayerPrefs.GetInt("levelno");
        speed = speeds[levelno];
        if (GameManager.isendless == true)
        {
            StartCoroutine(speedupRope(30f));
        }
    }
    IEnumerator speedIncrementRatioChange (float incrementRatio)
    {
        yield return new WaitForSeconds(0f);
        speedIncrementratio = speedIncrementratio + incrementRatio;
    }

    IEnumerator speedupRope(float delayTimer)
    {
        yield return new WaitForSeconds(delayTimer);
        speed = speed + speedIncrementratio;
        checkForSpeedDelay();
        StartCoroutine(speedupRope(speedDelayIncrement[barierCrosedNoIndex]));
    }
    void checkForSpeedDelay()
    {
        // Advances to the next barrier once speed reaches it. E.g. speed 12 with a SpeedBarier[1]
        // of 10 moves the index to 1, and later delays use speedDelayIncrement[1].
        if (barierCrosedNoIndex + 1 <= SpeedBarier.Length - 1 && speed >= SpeedBarier[barierCrosedNoIndex + 1])
        {
            barierCrosedNoIndex++;
        }
    }

    void Update()
    {
        if (GameManager.gamestarted == true && !ropetouch.isfail && ropetouch.shouldRopeMove)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, Ropeforwardcube.transform.localPosition, speed * Time.deltaTime);
        }
    }
}
