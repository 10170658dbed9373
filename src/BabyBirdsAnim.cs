/*
 * Drives idle animations for seven baby birds and an eagle by swapping paired open and closed
 * GameObjects on a timer. Start launches eight independent coroutines. Each one waits, shows one
 * pose, waits again, shows the other pose, then starts a fresh copy of itself. This keeps every
 * loop running until the component is disabled or destroyed. Different first waits and hold times
 * keep the birds out of step with each other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BabyBirdsAnim : MonoBehaviour
{
	/// <summary>
	/// Each row is one bird. After every step of that bird's coroutine, one object of each
	/// open/closed pair is active and the other is hidden.
	/// </summary>
	public GameObject eyeopen, eyeclose, beakOpen, beakClose;
	public GameObject eyeopen2, eyeclose2, BeakOpen2, BeakClose2;
	public GameObject Eyeopen3, eyeClose3, BeakOpen3, BeakClose3;
	public GameObject eyeopen4, eyeclose4, BeakOpen4,BeakClose4;

	public GameObject eyeopen11, eyeclose11, beakOpen11, beakClose11;
	public GameObject eyeopen12, eyeclose12, BeakOpen12, BeakClose12;
	public GameObject Eyeopen13, eyeClose13, BeakOpen13, BeakClose13;

	/// <summary>
	/// The eagle only blinks; it has no beak objects.
	/// </summary>
	public GameObject EagleOpenEye, EagleCloseEye;

	/// <summary>
	/// All eight loops start on the same frame, so only their differing delays (0.1 to 0.5 s first
	/// waits) stagger them.
	/// </summary>
	void Start()
	{
		StartCoroutine(birdAnim1());
		StartCoroutine(bird2());
		StartCoroutine(bird3());
		StartCoroutine(bird4());

		StartCoroutine(bird11());
		StartCoroutine(bird12());
		StartCoroutine(bird13());
		StartCoroutine(Eagle());
	}
	IEnumerator birdAnim1()
	{
		yield return new WaitForSeconds(0.1f);
		eyeopen.SetActive(true);
		eyeclose.SetActive(false);
		beakClose.SetActive(false);
		beakOpen.SetActive(true);
		yield return new WaitForSeconds(0.6f);
		
		eyeopen.SetActive(false);
		eyeclose.SetActive(true);
		beakClose.SetActive(true);
		beakOpen.SetActive(false);
		// Restarting through StartCoroutine instead of a while loop makes each cycle a new
		// coroutine. One cycle here lasts 0.1 + 0.6 = 0.7 s.
		StartCoroutine(birdAnim1());


	}

	IEnumerator bird2()
	{
		yield return new WaitForSeconds(0.1f);

		eyeopen2.SetActive(true);
		eyeclose2.SetActive(false);
		// Unlike birdAnim1, this bird keeps its beak closed while its eyes are open. Its beak
		// opens as the eyes close, on a 0.1 + 0.5 = 0.6 s cycle.
		BeakClose2.SetActive(true);
		BeakOpen2.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		eyeopen2.SetActive(false);
		eyeclose2.SetActive(true);
		BeakClose2.SetActive(false);
		BeakOpen2.SetActive(true);
		StartCoroutine(bird2());


	}
	IEnumerator bird3()
	{
		yield return new WaitForSeconds(0.1f);
		Eyeopen3.SetActive(true);
		eyeClose3.SetActive(false);
		BeakClose3.SetActive(false);
		BeakOpen3.SetActive(true);

		yield return new WaitForSeconds(0.9f);
		Eyeopen3.SetActive(false);
		eyeClose3.SetActive(true);
		BeakClose3.SetActive(true);
		BeakOpen3.SetActive(false);
		StartCoroutine(bird3());


	}

	IEnumerator bird4()
	{
		yield return new WaitForSeconds(0.1f);

		eyeopen4.SetActive(true);
		eyeclose4.SetActive(false);
		// This uses the same opposite beak phase as bird2, on a 1.0 s cycle.
		BeakOpen4.SetActive(false);
		BeakClose4.SetActive(true);
		yield return new WaitForSeconds(0.9f);
		eyeopen4.SetActive(false);
		eyeclose4.SetActive(true);
		BeakOpen4.SetActive(true);
		BeakClose4.SetActive(false);
		StartCoroutine(bird4());


	}

	//bird11
	IEnumerator bird11()
	{
		// A longer lead-in gives a 0.3 + 0.6 = 0.9 s cycle, so this bird drifts against birdAnim1.
		yield return new WaitForSeconds(0.3f);
		eyeopen11.SetActive(true);
		eyeclose11.SetActive(false);
		beakClose11.SetActive(false);
		beakOpen11.SetActive(true);
		yield return new WaitForSeconds(0.6f);

		eyeopen11.SetActive(false);
		eyeclose11.SetActive(true);
		beakClose11.SetActive(true);
		beakOpen11.SetActive(false);
		StartCoroutine(bird11());


	}

	IEnumerator bird12()
	{
		yield return new WaitForSeconds(0.2f);

		eyeopen12.SetActive(true);
		eyeclose12.SetActive(false);
		BeakClose12.SetActive(true);
		BeakOpen12.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		eyeopen12.SetActive(false);
		eyeclose12.SetActive(true);
		BeakClose12.SetActive(false);
		BeakOpen12.SetActive(true);
		StartCoroutine(bird12());


	}
	IEnumerator bird13()
	{
		yield return new WaitForSeconds(0.4f);
		Eyeopen13.SetActive(true);
		eyeClose13.SetActive(false);
		BeakClose13.SetActive(false);
		BeakOpen13.SetActive(true);

		yield return new WaitForSeconds(0.9f);
		Eyeopen13.SetActive(false);
		eyeClose13.SetActive(true);
		BeakClose13.SetActive(true);
		BeakOpen13.SetActive(false);
		StartCoroutine(bird13());
	}

	IEnumerator Eagle()
	{
		// The eagle spends 0.5 s in each state, so one full blink cycle is 1 s.
		yield return new WaitForSeconds(.5f);
		EagleOpenEye.SetActive(true);
		EagleCloseEye.SetActive(false);
		yield return new WaitForSeconds(.5f);

		EagleOpenEye.SetActive(false);
		EagleCloseEye.SetActive(true);
		StartCoroutine(Eagle());


	}

}
