using UnityEngine;

/// <summary>
/// The game camera. Each LateUpdate it follows its target at its distance and height: behind it
/// along world z in MoveCamera, behind its heading in RotationCamera.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour
{
    public enum eCameraMode
    {
        MoveCamera,
        RotationCamera
    }

    public Transform target;
    public float distance = 10f;
    public float height = 5f;
    public eCameraMode mCameraMode = eCameraMode.MoveCamera;
    public CameraValues[] _cameraPoints;
    public int mi_CameraPoint;

    void LateUpdate()
    {
        if (!target)
        {
            return;
        }
        Vector3 back = mCameraMode == eCameraMode.RotationCamera ? target.forward : Vector3.forward;
        transform.position = target.position - back * distance + Vector3.up * height;
    }

    public void ChangeTarget(Transform _target)
    {
        target = _target;
    }

    public void UpdateCameraDistanceVal(float val)
    {
        distance = val;
    }

    public void UpdateCameraHeightVal(float val)
    {
        height = val;
    }

    public void ChangeModeOfCamera(eCameraMode mode)
    {
        mCameraMode = mode;
    }

    /// <summary>
    /// Steps to the next camera point, back to the first after the last.
    /// </summary>
    public void OnCameraButtonChnageCameraPoint()
    {
        mi_CameraPoint = (mi_CameraPoint + 1) % _cameraPoints.Length;
        UpdateCameraDistanceVal(_cameraPoints[mi_CameraPoint]._fDistance);
        UpdateCameraHeightVal(_cameraPoints[mi_CameraPoint]._fHeight);
    }
}
