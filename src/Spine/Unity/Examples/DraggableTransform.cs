/*
 * Lets the mouse drag this object by applying, while dragging, the world-space mouse movement
 * since the previous frame.
 */
using UnityEngine;

namespace Spine.Unity.Examples {

	public class DraggableTransform : MonoBehaviour {

		Vector2 mousePreviousWorld, mouseDeltaWorld;
		Camera mainCamera;

		void Start() {
			mainCamera = Camera.main;
		}

		void Update () {
			Vector2 mouseCurrent = Input.mousePosition;
			// Using the negated camera z as depth projects onto the z = 0 plane for a camera
			// facing +z.
			Vector2 mouseCurrentWorld = mainCamera.ScreenToWorldPoint(new Vector3(mouseCurrent.x, mouseCurrent.y,  -mainCamera.transform.position.z));
			mouseDeltaWorld = mouseCurrentWorld - mousePreviousWorld;
			mousePreviousWorld = mouseCurrentWorld;
		}

		void OnMouseDrag () {
			transform.Translate(mouseDeltaWorld);
		}
	}

}
