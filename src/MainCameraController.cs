using UnityEngine;

public class MainCameraController : MonoBehaviour
{
    public static MainCameraController Instance;
    public static float ShakeTime;

    public Transform Target;
    public Vector3 TargetOffset;
    public float FollowSpeed = 0.5f;
    public float DesiredSize = 5;
    public float SizeSpeed = 0.1f;
    public Vector2 Shakeamount;
    public Vector2 MinPosition;
    public Vector2 MaxPosition;
    private Camera _camera;

    void Awake()
    {
        Instance = this;
        _camera = GetComponent<Camera>();
    }

    void LateUpdate()
    {
        var position = transform.position;
        if (Target != null)
        {
            position = Vector3.Lerp(position, Target.position + TargetOffset, FollowSpeed);
        }
        position.x = Mathf.Clamp(position.x, MinPosition.x, MaxPosition.x);
        position.y = Mathf.Clamp(position.y, MinPosition.y, MaxPosition.y);
        position.z = transform.position.z;

        if (ShakeTime > 0)
        {
            position.x += Random.Range(-Shakeamount.x, Shakeamount.x);
            position.y += Random.Range(-Shakeamount.y, Shakeamount.y);
            ShakeTime -= Time.deltaTime;
        }
        transform.position = position;

        _camera.orthographicSize = Mathf.Lerp(_camera.orthographicSize, DesiredSize, SizeSpeed);
    }
}
