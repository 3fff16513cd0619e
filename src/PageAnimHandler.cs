using UnityEngine;

/// <summary>
/// Shows or hides its page by tweening its scale.
/// </summary>
public class PageAnimHandler : MonoBehaviour
{
    public float mf_Time = 0.3f;

    public void Call_TweenIn()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", mf_Time, "easetype", iTween.EaseType.easeOutQuint));
    }

    public void Call_TweenOut()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", mf_Time, "easetype", iTween.EaseType.easeOutQuint));
    }
}
