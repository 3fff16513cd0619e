/*
 * Tweens its object in a straight line, at constant speed, to mt_EndPoint's position over mf_Time
 * seconds once StartMovement is called.
 */
using UnityEngine;

public class HelicopterController : MonoBehaviour
{
    public Transform mt_EndPoint;
    public float mf_Time = 4f;

    /// <summary>
    /// Flies to the end point.
    /// </summary>
    public void StartMovement()
    {
        Debug.Log("---- Helicopter Started");
        iTween.MoveTo(gameObject, iTween.Hash("position", mt_EndPoint.position, "time", mf_Time, "easetype", iTween.EaseType.linear));
    }
}
