/*
 * Switches to the finish camera when the player enters this trigger and bChangeCameraPoint is
 * true, by disabling the camera tagged GameCamera and activating the first child of
 * mg_finishCamera.
 */
using UnityEngine;

public class TriggerForFinishCamera : MonoBehaviour
{
    Camera cam_gameCamera;
    Camera cam_finishCamera;

    public GameObject mg_finishCamera;

    public bool bChangeCameraPoint = true;

    // Use this for initialization
    void Start()
    {
        cam_gameCamera = GameObject.FindGameObjectWithTag("GameCamera").GetComponent<Camera>();
    }

    void OnTriggerEnter(Collider _col)
    {
        if (_col.gameObject.CompareTag("Player") && bChangeCameraPoint)
        {
            cam_gameCamera.enabled = false;
             mg_finishCamera.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

}
