/*
 * Runs the configured listeners when an Enemy-tagged collider enters this trigger, then optionally
 * removes itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnemyAction : MonoBehaviour
{
    public UnityEvent OnTrigger;
    public bool ShouldDestroy;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(!other.CompareTag("Enemy"))
            return;

        OnTrigger.Invoke();

        if(ShouldDestroy)
            Destroy(gameObject);
    }
}
