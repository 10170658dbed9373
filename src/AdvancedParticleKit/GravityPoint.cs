/*
 * Pulls the sibling particle system's live particles toward a center transform. Each frame it adds
 * velocity along the unit direction to the center, at power units per second squared. The time
 * step comes from the particle system's clock and is clamped at zero, so no pull is applied while
 * the system is paused or just after it restarts.
 */
using UnityEngine;

namespace AdvancedParticleKit
{
	[ExecuteInEditMode]
	public class GravityPoint : MonoBehaviour {
		public float power;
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

					ParticleSystem.Particle[] particles = new ParticleSystem.Particle[syncParticleSystem.particleCount];
					// dataNum is the number of particles actually copied, and only those are
					// changed and written back.
					int dataNum = syncParticleSystem.GetParticles(particles);
					for(int i = 0; i < dataNum; i ++) {
						Vector3 pointDirection = center.position - particles[i].position;
						// The direction is normalized, so the pull does not depend on distance.
						particles[i].velocity += pointDirection.normalized * power * elapsedTime;
					}

					syncParticleSystem.SetParticles(particles, dataNum);
				}
			}
		}
	}
}
