using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading scene: after a short wait it loads StaticVariables.str_SceneToLoad.
/// </summary>
public class LoadingHandler : MonoBehaviour
{
    public float mf_Delay = 1f;

    void Start()
    {
        Invoke("LoadScene", mf_Delay);
    }

    void LoadScene()
    {
        SceneManager.LoadScene(StaticVariables.str_SceneToLoad);
    }
}
