/*
 * Binds the texture captured by ScreenCapturing to the material's _ScreenTex property.
 */
using UnityEngine;

namespace AdvancedParticleKit
{
	[ExecuteInEditMode]
	public class SetCapturedTexture : MonoBehaviour {
		public Material material;

		Texture screenTexture;

		// Update is called once per frame
		void Update () {
		
			// In play mode it binds only when the shared texture changes; in edit mode it rebinds
			// every frame.
			if((ScreenCapturing.texture != null) && ((screenTexture != ScreenCapturing.texture) || (Application.isPlaying == false))) {
				material.SetTexture("_ScreenTex", ScreenCapturing.texture);
				screenTexture = ScreenCapturing.texture;
			}
		}
	}
}
