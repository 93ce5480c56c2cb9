/*
 * Spins this object by Angle Euler degrees per second every frame.
 */
using UnityEngine;

public class RotateTransform : MonoBehaviour {
	public Vector3 Angle;

	void Update () {
		this.transform.Rotate (this.Angle * Time.deltaTime);
	}
}
