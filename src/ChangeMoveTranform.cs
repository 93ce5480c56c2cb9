/*
 * Scales the MoveSpeed of any entering collider that has a MoveTransform, with no tag check.
 */
using UnityEngine;

public class ChangeMoveTranform : MonoBehaviour {
	public Vector3 MoveChange;

	public void OnTriggerEnter2D (Collider2D coll)
	{
		var colliderMoveTransform = coll.GetComponent<MoveTransform> ();

		if (colliderMoveTransform == null)
			return;

		var colliderNewMoveSpeed = colliderMoveTransform.MoveSpeed;

		// Multiplies per component: MoveChange (1, -1, 1) turns speed (2, 3, 0) into (2, -3, 0).
		colliderNewMoveSpeed.x *= MoveChange.x;
		colliderNewMoveSpeed.y *= MoveChange.y;
		colliderNewMoveSpeed.z *= MoveChange.z;

		colliderMoveTransform.MoveSpeed = colliderNewMoveSpeed;
	}
}
