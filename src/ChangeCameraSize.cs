/*
 * When a Player-tagged collider enters this trigger, it sets the shared camera controller's
 * desired size and size speed, then optionally removes itself.
 */
using UnityEngine;

public class ChangeCameraSize : MonoBehaviour
{
    public float NewSize;
    public bool ShouldDestroy;
    public float SizeSpeed = .01f;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(!other.CompareTag("Player"))
            return;

        MainCameraController.Instance.DesiredSize = NewSize;
        MainCameraController.Instance.SizeSpeed = SizeSpeed;

        if(ShouldDestroy)
            Destroy(gameObject);
    }
}
