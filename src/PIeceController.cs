/*
 * Gives a debris piece a random spin size between Torque.x and Torque.y and destroys it after Time
 * seconds. Even rolls from 0 to 99 keep the spin positive and odd rolls negate it, so each
 * direction has equal odds.
 */
using UnityEngine;

public class PIeceController : MonoBehaviour
{
    public Vector2 Torque;
    public float Time;
    public Rigidbody2D Rigidbody2D;
    
    void Start()
    {
        float torque = Random.Range(Torque.x, Torque.y);
        Rigidbody2D.angularVelocity = Random.Range(0, 100) % 2 == 0 ? torque : -torque;

        Destroy(gameObject, Time);
    }
}
