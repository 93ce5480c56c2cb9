/*
 * Breaks a box with a sound, a short camera shake, a hidden sprite and collider and a particle
 * burst, then removes the object three seconds later.
 */
using UnityEngine;

public class BoxController : MonoBehaviour
{
    public SpriteRenderer SpriteRenderer;
    public ParticleSystem Deathparticle;

    public void Die()
    {
        SoundController.PlaySfx("box_break", 0.2f);
        MainCameraController.Instance.Shakeamount = new Vector2(0.1f, 0.05f);
        MainCameraController.ShakeTime = 0.3f;

        SpriteRenderer.enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        Deathparticle.Play();
        Destroy(gameObject, 3);
    }
}
