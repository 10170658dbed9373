/*
 * Makes the attached camera render a depth texture when the component starts.
 */
using UnityEngine;

namespace AdvancedParticleKit
{
	public class AddDepthTexture : MonoBehaviour
	{
		// Use this for initialization
		void Start () {
			GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
		}
	}
}
