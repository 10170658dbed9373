/*
 * When the component starts, multiplies the object's local scale, and the start size and start
 * speed of each of its particle systems, by scale, so the effect grows or shrinks as a whole.
 */
using UnityEngine;

namespace AdvancedParticleKit
{
	public class ParticleScaling : MonoBehaviour {
		public float scale = 1.0f;

		// Use this for initialization
		void Start () {
			gameObject.transform.localScale *= scale;

			ParticleSystem[] particles = gameObject.GetComponents<ParticleSystem>();
			foreach(ParticleSystem ps in particles) {
				ps.startSize *= scale;
				ps.startSpeed *= scale;
			}
		}
	}
}
