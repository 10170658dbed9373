/*
 * Steers the sibling particle system's particles toward a center transform while keeping each
 * particle's speed. Particles younger than delay seconds are left alone. After that, the turn
 * strength grows with the particle's age until it reaches power at accelTime seconds. No frame
 * time step is used, so the amount of turning per frame does not depend on frame length.
 */
using UnityEngine;

namespace AdvancedParticleKit
{
	[ExecuteInEditMode]
	public class HomingPoint : MonoBehaviour {
		public float power;//矯正力
		public float accelTime;//パーティクルあたりで考えて最大パワーに達する時間
		public float delay;//どのくらいの時間を見て向きを変更するか
		public Transform center;
		public bool executeInEditMode;

		private ParticleSystem syncParticleSystem;

		// Update is called once per frame
		void Update () {
			
			if(center == null)
				return;
			
			if(executeInEditMode || Application.isPlaying) {
				
				syncParticleSystem = gameObject.GetComponent<ParticleSystem>();
				if((syncParticleSystem != null) && (syncParticleSystem.isPlaying)) {

					ParticleSystem.Particle[] particles = new ParticleSystem.Particle[syncParticleSystem.particleCount];
					int dataNum = syncParticleSystem.GetParticles(particles);
					for (int i = 0; i < dataNum; i++) {
						// Particle age in seconds: start lifetime minus remaining lifetime.
						float particleTime = particles[i].startLifetime - particles[i].remainingLifetime;
						if (particleTime >= delay) {
							Vector3 old = particles[i].velocity;
							Vector3 next = center.position - particles[i].position;
							// accelTime has a floor of 1/60 s so the division is never by zero;
							// e.g. power 0.5, accelTime 2 and age 1 give 0.25.
							float dotPower = power * Mathf.Min(1.0f, particleTime / Mathf.Max((1.0f / 60.0f), accelTime));
							Vector3 accel = Vector3.Slerp(old.normalized, next, dotPower);
							// Only the direction changes; the result is rescaled to the old speed.
							particles[i].velocity = accel.normalized * old.magnitude;
						}
					}

					syncParticleSystem.SetParticles(particles, dataNum);
				}
			}
		}
	}
}
