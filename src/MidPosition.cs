/*
 * Each frame moves this object to fraction T of the way from A to the player, so a T of 0.5 gives
 * the midpoint. It stays put while no player exists.
 */
using UnityEngine;

public class MidPosition : MonoBehaviour
{
    public Transform A;

    public float T = 0.5f;
    
    // Update is called once per frame
    void Update()
    {
        if (PlayerController.Instance == null)
        {
            return;
        }
        transform.position = Vector3.Lerp(A.position, PlayerController.Instance.transform.position, T);
    }
}
