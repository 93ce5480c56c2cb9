/*
 * Maps the camera's place between its limits onto this layer's MinPosition to MaxPosition range.
 * The limits come from the shared camera controller unless OverrideCameraLimits supplies CamMin
 * and CamMax. The Get Min and Get Max context commands record the current layer position as a
 * range end, and also CameraRef's position when overriding. It also runs in edit mode.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class ParallaxController : MonoBehaviour
{
    public bool ShouldNotMove;
    public Vector2 MinPosition;
    public Vector2 MaxPosition;
    public bool OverrideCameraLimits;
    public Transform CameraRef;
    public Vector2 CamMin;
    public Vector2 CamMax;

    void LateUpdate()
    {
        if (ShouldNotMove || MainCameraController.Instance == null)
            return;

        Vector2 minCam = OverrideCameraLimits ? CamMin : MainCameraController.Instance.MinPosition;
        Vector2 maxCam = OverrideCameraLimits ? CamMax : MainCameraController.Instance.MaxPosition;

        // InverseLerp clamps: camera x 15 between limits 10 and 20 gives 0.5, placing x midway;
        // past a limit the layer stops.
        float xT = Mathf.InverseLerp(
            minCam.x,
            maxCam.x,
            MainCameraController.Instance.transform.position.x
        );
        var x = MinPosition.x + ((MaxPosition.x - MinPosition.x) * xT);

        float yT = Mathf.InverseLerp(
            minCam.y,
            maxCam.y,
            MainCameraController.Instance.transform.position.y
        );
        var y = MinPosition.y + ((MaxPosition.y - MinPosition.y) * yT);
        
        // z always becomes 0.
        this.transform.position = new Vector3(
            x,
            y,
            0
        );
    }

    [ContextMenu("Get Min")]
    public void GetMin()
    {
        MinPosition.x = this.transform.position.x;
        MinPosition.y = this.transform.position.y;

        if (OverrideCameraLimits && CameraRef != null)
            CamMin = CameraRef.transform.position;
    }

    [ContextMenu("Get Max")]
    public void GetMax()
    {
        MaxPosition.x = this.transform.position.x;
        MaxPosition.y = this.transform.position.y;

        if (OverrideCameraLimits && CameraRef != null)
            CamMax = CameraRef.transform.position;
    }
}
