/*
 * Kills the player when a collider tagged Player enters this trigger and ignores every other
 * collider.
 */
using UnityEngine;

public class KillController : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (!coll.CompareTag("Player"))
        {
            return;
        }

        PlayerController.Instance.Die();
    }
}
