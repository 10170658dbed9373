/*
 * Spins the object by rotateSpeed degrees per second about each Euler axis, timed by the sibling
 * particle system's clock, so the spin only runs while that system plays.
 */
using UnityEngine;

namespace AdvancedParticleKit
{
	[ExecuteInEditMode]
	public class EmitterRotate : MonoBehaviour {
		public Vector3 rotateSpeed;
		public bool executeInEditMode;

		private ParticleSystem syncParticleSystem;
		private float prevTime;

		// Update is called once per frame
		void Update () {
			if(executeInEditMode || Application.isPlaying) {

				syncParticleSystem = gameObject.GetComponent<ParticleSystem>();
				if((syncParticleSystem != null) && (syncParticleSystem.isPlaying)) {

					float nowTime = syncParticleSystem.time;
					// Clamped at zero so a looped or restarted system, whose time falls back, adds
					// no backward turn; e.g. time 4.9 then 0.1 gives 0, not -4.8.
					float elapsedTime = Mathf.Max(0.0f, nowTime - prevTime);
					prevTime = nowTime;

					gameObject.transform.eulerAngles = gameObject.transform.eulerAngles + (rotateSpeed * elapsedTime);
				}
			}
		}
	}
}
