/*
 * On a Player-tagged trigger entry, it retargets the shared camera controller with an offset and
 * follow speed, and can destroy itself.
 */
using UnityEngine;

public class ChangeCameraTarget : MonoBehaviour
{
    public bool ChangeToPlayer;
    public Transform NewTarget;
    public float FollowSpeed = .5f;
    public Vector3 Offset;
    public bool ShouldDestroy;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(!other.CompareTag("Player"))
            return;

        // ChangeToPlayer makes the entering collider the target, ignoring NewTarget.
        MainCameraController.Instance.Target = ChangeToPlayer ? other.transform : NewTarget;
        MainCameraController.Instance.TargetOffset = Offset;
        MainCameraController.Instance.FollowSpeed = FollowSpeed;

        if(ShouldDestroy)
            Destroy(gameObject);
    }
}
