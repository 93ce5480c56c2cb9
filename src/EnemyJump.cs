/*
 * An Enemy-tagged entry calls Jump(15f) on the shared enemy controller's GroundCheck, then can
 * destroy this trigger.
 */
using UnityEngine;

public class EnemyJump : MonoBehaviour
{
    public bool ShouldDestroy;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(!other.CompareTag("Enemy"))
            return;

        EnemyController.Instance.GroundCheck.Jump(15f);

        if (ShouldDestroy)
            Destroy(gameObject);
    }
}
