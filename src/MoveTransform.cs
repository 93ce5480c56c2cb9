/*
 * Translates this object every LateUpdate by MoveSpeed units per second in Space.
 */
using UnityEngine;

public class MoveTransform : MonoBehaviour {
	public Vector3 MoveSpeed;
	public Space Space;

	void LateUpdate () {
		this.transform.Translate (this.MoveSpeed * Time.deltaTime, this.Space);
	}
}
