// Plain stand-in for the car-controller asset's vehicle script (not the asset's code): it holds
// the values the game tunes and drives nothing.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
    public float maxspeed, minEngineRPM, maxEngineRPM, engineTorque, brakeTorque, speed;
}
