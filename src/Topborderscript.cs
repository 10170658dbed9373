/*
 * Animates a parrot face on a half-second realtime loop, swapping the eye fill and the open and
 * closed mouth after each pause and restarting itself, so it keeps going even when Time.timeScale
 * is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Topborderscript : MonoBehaviour {
	public Image openeye;
	public GameObject mouthopen, mouthclose;
	// Use this for initialization
	void Start () {
		StartCoroutine (parroteyemovement ());
	}
	IEnumerator parroteyemovement()
	{
		yield return new WaitForSecondsRealtime (0.5f);
		openeye.fillAmount = 0;
		mouthopen.SetActive (true);
		mouthclose.SetActive (false);
		yield return new WaitForSecondsRealtime (0.5f);
		mouthopen.SetActive (false);
		mouthclose.SetActive (true);
		openeye.fillAmount = 1;
		StartCoroutine (parroteyemovement ());
	}

}
