/*
 * Orbits the object around a center transform at rotateSpeed degrees per second, turning about the
 * center's up axis. The time step comes from the sibling particle system's clock and is clamped at
 * zero, so the orbit halts when the system stops and does not jump back when it restarts. Only the
 * position changes; the object's own rotation is left as it is.
 */
using UnityEngine;

namespace AdvancedParticleKit
{
	[ExecuteInEditMode]
	public class EmitterRotatePoint : MonoBehaviour {
		public float rotateSpeed;
		public Transform center;
		public bool executeInEditMode;

		private ParticleSystem syncParticleSystem;
		private float prevTime;

		// Update is called once per frame
		void Update () {
			
			if((center == null))
				return;
			
			if(executeInEditMode || Application.isPlaying) {
				
				syncParticleSystem = gameObject.GetComponent<ParticleSystem>();
				if((syncParticleSystem != null) && (syncParticleSystem.isPlaying)) {

					float nowTime = syncParticleSystem.time;
					float elapsedTime = Mathf.Max(0.0f, nowTime - prevTime);
					prevTime = nowTime;

					Vector3 yesterdayRelative = gameObject.transform.position - center.position;
					Matrix4x4 matRotateOrg = Matrix4x4.TRS(Vector3.zero, center.rotation, Vector3.one);
					// The matrix holds rotation only, so this gives the center's up direction in
					// world space.
					Vector3 axis = matRotateOrg.MultiplyPoint3x4(Vector3.up);
					Quaternion deltaQ = Quaternion.AngleAxis(rotateSpeed * elapsedTime, axis);
					Matrix4x4 matRotate = Matrix4x4.TRS(Vector3.zero, deltaQ, Vector3.one);
					Vector3 todayRelative = matRotate.MultiplyPoint3x4(yesterdayRelative);
					// Moving by the offset puts the object on the rotated point, so its distance
					// to the center stays the same.
					gameObject.transform.position += (todayRelative - yesterdayRelative);
				}
			}
		}
	}
}
