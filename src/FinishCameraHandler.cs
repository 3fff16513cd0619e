using System.Collections;
using UnityEngine;

/// <summary>
/// On the object tagged FinishCam: plays the finish effects for a moment.
/// </summary>
public class FinishCameraHandler : MonoBehaviour
{
    public ParticleSystem[] mpart_Effects;
    public float mf_EffectTime = 2f;

    public IEnumerator PlayEffectAnimation()
    {
        foreach (ParticleSystem effect in mpart_Effects)
        {
            effect.Play();
        }
        yield return new WaitForSeconds(mf_EffectTime);
        foreach (ParticleSystem effect in mpart_Effects)
        {
            effect.Stop();
        }
    }
}
