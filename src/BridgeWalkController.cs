/*
 * Breaks a walkway section by hiding its sprite, playing particles and destroying the object three
 * seconds later.
 */
using UnityEngine;

public class BridgeWalkController : MonoBehaviour
{
    public ParticleSystem DestroyParticle;
    public SpriteRenderer Sprite;
    
    public void DestoryWalk()
    {
        Sprite.enabled = false;
        DestroyParticle.Play();
        Destroy(gameObject, 3);
    }
}
