/*
 * Each frame, in edit mode too, copies field of view and both clip planes from one camera onto
 * another.
 */
using UnityEngine;

namespace AdvancedParticleKit
{
	[ExecuteInEditMode]
	public class CopyCameraPrameters : MonoBehaviour {
		public Camera copyFrom;
		public Camera copyTo;

		// Update is called once per frame
		void Update () {
			// Nothing is copied until both cameras are assigned.
			if((copyFrom == null) || (copyTo == null))
				return;

			copyTo.fieldOfView = copyFrom.fieldOfView;
			copyTo.farClipPlane = copyFrom.farClipPlane;
			copyTo.nearClipPlane = copyFrom.nearClipPlane;
		}
	}
}
