using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    public LayerMask GroundMask;
    public float Distance = 0.1f;

    public bool IsGrounded
    {
        get { return Physics2D.Raycast(transform.position, Vector2.down, Distance, GroundMask).collider != null; }
    }

    public void Jump(float force)
    {
        var body = GetComponent<Rigidbody2D>();
        var velocity = body.velocity;
        velocity.y = force;
        body.velocity = velocity;
    }
}
