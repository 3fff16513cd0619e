/*
 * Gives a UI element a quick bounce-shake of its scale, sized by mf_EffectVal, whenever a pointer
 * is pressed on it; releasing does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonClickAnimation : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    public float mf_EffectVal;
    void Start()
    {

    }
    public void OnPointerUp(PointerEventData eventData)
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        iTween.ShakeScale(this.gameObject, iTween.Hash("x", mf_EffectVal, "time", 0.1, "easetype", iTween.EaseType.easeOutBounce));
    }
}
