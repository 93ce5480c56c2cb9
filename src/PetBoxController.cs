/*
 * Physics box that launches itself on Start and reacts to punches. Each punch can kick it upward,
 * spins it, plays a scale pulse and adds to the count that IntroSceneController checks against
 * MaxPunches.
 */
using DG.Tweening;
using UnityEngine;

public class PetBoxController : MonoBehaviour
{
    private Rigidbody2D _rigid;
    public Vector2 InitialForce;
    public float InitialRotation;

    public int MaxPunches = 10;
    public int Punches;
    public Vector3 InitialScale;

    public SpriteRenderer Body;
    public ParticleSystem DestroyParticle;

    public Rigidbody2D Rigidbody2D
    {
        get
        {
            return _rigid ?? (_rigid = GetComponent<Rigidbody2D>());
        }
    }
    
    void Start()
    {
        // Setting the velocity and then adding the same vector as an impulse adds InitialForce
        // divided by mass on top, so the launch is faster than InitialForce alone.
        Rigidbody2D.velocity = InitialForce;
        Rigidbody2D.AddForce(InitialForce, ForceMode2D.Impulse);
        Rigidbody2D.angularVelocity = InitialRotation;

        // The scale is recorded once so every punch can reset to it before a new pulse.
        InitialScale = transform.localScale;
    }

    public void Punch()
    {
        Rigidbody2D.sharedMaterial = null;
        // Killing running tweens and restoring InitialScale keeps pulses from stacking and growing
        // the box when punches come faster than 0.2 seconds.
        DOTween.Kill(transform);

        // The upward impulse applies only when vertical speed is below 0.1, so punches in mid-air
        // add no lift.
        if (Mathf.Abs(Rigidbody2D.velocity.y) < 0.1f)
        {
            Rigidbody2D.AddForce(Vector2.up * 30, ForceMode2D.Impulse);
        }
        // Integer ranges exclude the upper bound, so the torque falls between minus 90 to 149 and
        // plus 90 to 149 and can come out small or of either sign.
        Rigidbody2D.AddTorque(Random.Range(-Random.Range(90, 150), Random.Range(90, 150)));

        transform.localScale = InitialScale;
        transform.DOPunchScale(
            transform.localScale * 0.3f, 
            0.2f, 5, 0.1f);
        
        Punches++;
    }
}
