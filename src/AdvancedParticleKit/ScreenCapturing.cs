/*
 * Copies the camera's rendered image into a shared static render texture sized by textureScale,
 * then passes the image on unchanged. The texture is recreated when the source width no longer
 * matches and is released when the component is destroyed.
 */
using UnityEngine;

namespace AdvancedParticleKit
{
	[ExecuteInEditMode]
	public class ScreenCapturing : MonoBehaviour {
		public static RenderTexture texture
		{
			get;
			private set;
		}
		public bool executeInEditMode;
		public float textureScale = 1.0f;

		void OnDestroy() {
			if(texture != null) {
				DestroyImmediate(texture);
				texture = null;
			}
		}

		void OnRenderImage(RenderTexture source, RenderTexture destination) {
			if(executeInEditMode || Application.isPlaying) {
				
				// Only the width is compared; e.g. a source 1920 wide at scale 0.5 needs a texture
				// 960 wide.
				if((texture != null) && (texture.width != (int)(source.width * textureScale))) {
					DestroyImmediate(texture);
					texture = null;
				}
				if(texture == null) {
					// The scale is clamped to at least 0.01 before sizing, and the clamped value
					// is stored back.
					textureScale = Mathf.Max(textureScale, 0.01f);
					texture = new RenderTexture((int)(source.width * textureScale), (int)(source.height * textureScale), 24);
				}

				Graphics.Blit(source, texture);
			}
			// This runs in every mode, so the camera still shows its image when capture is
			// skipped.
			Graphics.Blit(source, destination);
		}

	}
}
