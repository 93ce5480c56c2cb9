/*
 * Fades a wall sprite to FinalFade over one second while a collider tagged Player is inside its
 * trigger, and back to full opacity over one second when it leaves.
 */
using DG.Tweening;
using UnityEngine;

public class WallController : MonoBehaviour
{
    private SpriteRenderer _spriteRenderer;

    public SpriteRenderer SpriteRenderer
    {
        get
        {
            // The SpriteRenderer is fetched on first access and cached.
            return _spriteRenderer ?? (_spriteRenderer = GetComponent<SpriteRenderer>());
        }
    }
    public float FinalFade;

    public void Start()
    {
        // Start brings the sprite to full opacity in 0.1 seconds, the same state the exit tween
        // restores.
        SpriteRenderer.DOFade(1, 0.1f);
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (!coll.CompareTag("Player"))
        {
            return;
        }
        
        SpriteRenderer.DOFade(FinalFade, 1);
    }

    public void OnTriggerExit2D(Collider2D coll)
    {
        if (!coll.CompareTag("Player"))
        {
            return;
        }
        
        SpriteRenderer.DOFade(1, 1);
    }
}
