/*
 * Plays a popup's entry sequence as a coroutine. It hides the background and collapses each button
 * to zero width, waits the delay, and fades the background in. It then widens the buttons one by
 * one and finally publishes the given game state. Both methods only run when started with
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUpAnimationHandler : MonoBehaviour
{
    public CanvasGroup canvas_BG;
    public GameObject[] obj_ScalingButtons;

    public IEnumerator EntryAnimation(eGameState mst, float delay = 0)
    {
        if (canvas_BG)
        {
            canvas_BG.alpha = 0;
        }
        foreach (GameObject button in obj_ScalingButtons)
        {
            // Only the x scale is tweened back later, so y and z stay 1.
            button.transform.localScale = new Vector3(0, 1.0f, 1.0f);
        }

        yield return new WaitForSeconds(delay);

        if (canvas_BG)
        {
            // iTween passes each interpolated value to UpdateBGCanvas, which sets the alpha.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.15f, "onupdate", "UpdateBGCanvas", "onupdatetarget", gameObject));
        }

        yield return new WaitForSeconds(0.15f);
        // The buttons are staggered 0.15 s apart, so with delay 0 and three buttons the state is
        // set after 0.15 + 3×0.15 + 0.15 = 0.75 s.
        foreach (GameObject button in obj_ScalingButtons)
        {
            iTween.ScaleTo(button, iTween.Hash("x", 1, "easetype", iTween.EaseType.easeOutQuint, "time", 0.5f, "islocal", true));
            yield return new WaitForSeconds(0.15f);
        }
        yield return new WaitForSeconds(0.15f);
        // Passing None leaves the shared game state unchanged.
        if (mst != eGameState.None)
        {
            StaticVariables.mGameState = mst;
        }
    }

    public void UpdateBGCanvas(float val)
    {
        canvas_BG.alpha = val;
    }

    public IEnumerator ExitAnimation(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(false);
    }
   
}
