/*
 * Moves this object along z to 0 over five seconds at a constant rate while spinning _objRotator.
 * It then hands control to the real car: the car is enabled, detached and given physics and input,
 * its dummy is hidden, and the camera is retargeted to it.
 */
using UnityEngine;
public class IntroScript : MonoBehaviour
{
    public GameObject _car;
    public GameObject _carDummy;
    public GameObject _objRotator;

    // Use this for initialization
    void Start()
    {
        // Only z is given, so x and y keep their values, and iTween calls OnReachingPoint on this
        // object when the move ends.
        iTween.MoveTo(gameObject, iTween.Hash("z", 0, "time", 5f, "easetype", iTween.EaseType.linear, "oncomplete", "OnReachingPoint", "oncompletetarget", gameObject));
    }

    // Update is called once per frame
    void Update()
    {
        // This turns 1000 degrees per second around y, independent of frame rate.
        _objRotator.transform.Rotate(0, 1000f * Time.deltaTime, 0);
    }
    void OnReachingPoint()
    {
        _car.SetActive(true);
        _carDummy.SetActive(false);
        _car.transform.parent = null;
        _car.GetComponent<Rigidbody>().isKinematic = false;
        _car.GetComponent<Rigidbody>().useGravity = true;
        _car.GetComponent<RCC_CarControllerV3>().canControl = true;
        _car.GetComponent<VehicleController>()._camScript.ChangeTarget(_car.transform);
        _car.GetComponent<VehicleController>()._camScript.UpdateCameraDistanceVal(10);
        _car.GetComponent<VehicleController>()._camScript.UpdateCameraHeightVal(6);
    }
}
