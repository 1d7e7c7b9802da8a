using UnityEngine;

namespace StylizedWaterShader {
	///<summary>Enables depth buffer for demo scene. This is automatically done by the water inspector</summary>
	[RequireComponent(typeof(Camera))]
	[ExecuteInEditMode]
	public class EnableDepthBuffer : MonoBehaviour {
		private Camera cam;

		private void OnEnable() {
			Set();
		}

		private void Set() {
			if(!cam) {
				cam = GetComponent<Camera>();
			}
			// OR-ing in the flag keeps any depth modes already set on the camera, and runs in edit
			// mode too.
			cam.depthTextureMode |= DepthTextureMode.Depth;
        }
	}
}
