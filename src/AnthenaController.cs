/*
 * Tips this object to FinalAngle with a two-second ease-out rotation while the player can neither
 * move nor jump. Afterwards it hides its own sprite and collider, gives the player control back
 * and activates every object in Pieces in its place.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class AnthenaController : MonoBehaviour
{
    public float FinalAngle;
    public GameObject[] Pieces;
    public SpriteRenderer SpriteRenderer;
    public EdgeCollider2D Collider;
    
    public void Break()
    {
        StartCoroutine(BreakSequence());
    }

    IEnumerator BreakSequence()
    {
        PlayerController.Instance.CanMove = false;
        PlayerController.Instance.CanJump = false;
        
        transform.DORotate(new Vector3(0, 0, FinalAngle), 2).SetEase(Ease.OutCubic);
        // The wait matches the two-second tween, so the swap to pieces happens only once the
        // rotation has finished.
        yield return new WaitForSeconds(2);
        
        SpriteRenderer.enabled = false;
        Collider.enabled = false;

        PlayerController.Instance.CanMove = true;
        PlayerController.Instance.CanJump = true;

        foreach (GameObject gameObject in Pieces)
        {
            gameObject.SetActive(true);
        }
    }
}
