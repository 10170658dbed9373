/*
 * Fades a CanvasGroup's alpha from its current value to 1 or to 0 over 1.5 seconds; Start fades
 * in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class myFadePanelClass : MonoBehaviour
{
    public static myFadePanelClass instance;
    public CanvasGroup uiElement;
    // Use this for initialization
    void Start()
    {
        FadeIn();
    }
    public void FadeIn()
    {
        // Stopping the running fade first keeps two fades from both setting alpha.
        StopAllCoroutines();
        StartCoroutine(FadeCanvusGroup(uiElement, uiElement.alpha, 1, 1.5f));
    }
    public void FadeOut()
    {
        StopAllCoroutines();
        StartCoroutine(FadeCanvusGroup(uiElement, uiElement.alpha, 0, 1.5f));
    }
    public IEnumerator FadeCanvusGroup(CanvasGroup cg, float start, float end, float lerpTime = 1.5f)
    {
        float _timeStartedlerping = Time.time;
        float _timeSinceStarted = Time.time - _timeStartedlerping;
        float percentageComplete = _timeSinceStarted / lerpTime;
        while (true)
        {
            _timeSinceStarted = Time.time - _timeStartedlerping;
            percentageComplete = _timeSinceStarted / lerpTime;

            // Mathf.Lerp clamps its fraction, so at 0.75 s a fade in from 0.4 gives 0.7 and the
            // last frame lands exactly on the end value.
            float currentValue = Mathf.Lerp(start, end, percentageComplete);

            cg.alpha = currentValue;
          

            if (percentageComplete >= 1) break;

            yield return new WaitForEndOfFrame();
        }
    }

}
