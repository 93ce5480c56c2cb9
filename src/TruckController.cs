/*
 * Drives the intro truck. The first jump input enables its mover, fades the engine audio in and
 * swaps the background music. Every late frame places Body at its starting offset with random
 * upward jitter of up to JumpIntensity.
 */
using DG.Tweening;
using UnityEngine;

public class TruckController : MonoBehaviour
{
    public GameObject Body;
    public Rigidbody2D Rigidbody2D;
    public bool Started;
    public MoveTransform Move;
    public float JumpIntensity;
    public float RotateIntensity;
    
    private Vector3 Offset;
    public float Torque;
    public AudioClip BackgroundMusic;
    public AudioSource Source;
    public GameObject Xbutton;

    void Start()
    {
        // The offset is captured once, so the jitter is applied around a fixed relative position
        // and never accumulates.
        Offset = Body.transform.position - transform.position;
    }

    private void LateUpdate()
    {
        if (InputController.Jump && !Started)
        {
            Move.enabled = true;
            Started = true;
            VOlumeUP();
            SoundController.ChangeBmg("menu", BackgroundMusic);
        }
        
        Vector3 position = transform.position + Offset;
        position.y += Random.Range(0f, 1f) * JumpIntensity;
        Body.transform.position = position;
    }

    public void Punch()
    {
        Rigidbody2D.angularVelocity = Torque;
        SoundController.PlaySfx("bump");
    }

    public void VOlumeUP()
    {
        Source.DOFade(1, 2);
        // The X button prompt is removed once the truck starts.
        Destroy(Xbutton);
    }

    public void VolumeDown()
    {
        Source.DOFade(0, 2);
    }
}
