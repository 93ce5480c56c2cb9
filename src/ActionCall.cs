/*
 * Runs the configured listeners when a Player-tagged collider enters this trigger, then optionally
 * removes itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class ActionCall : MonoBehaviour
{
    public UnityEvent OnTrigger;
    public bool ShouldDestroy;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(!other.CompareTag("Player"))
            return;

        OnTrigger.Invoke();

        if(ShouldDestroy)
            Destroy(gameObject);
    }
}
