using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level buttons: level N is open while N is at most StaticVariables.iUnlockLevels.
/// </summary>
public class LevelSelectionHandler : MonoBehaviour
{
    public static LevelSelectionHandler _instance = null;
    public GameObject[] mg_Locks;

    void Awake()
    {
        _instance = this;
    }

    public void Check_BtnVis()
    {
        for (int i = 0; i < mg_Locks.Length; i++)
        {
            mg_Locks[i].SetActive(i + 1 > StaticVariables.iUnlockLevels);
        }
    }

    public void Unlock_AllLevels()
    {
        StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
        ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Levels Unlocked Successfully..!!");
        Check_BtnVis();
    }

    /// <summary>
    /// An open level loads San_GamePlay through the loading scene; a locked one does nothing.
    /// </summary>
    public void OnLevelClick(int level)
    {
        if (level > StaticVariables.iUnlockLevels)
        {
            return;
        }
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
        }
        StaticVariables.iCurrentLevel = level;
        StaticVariables.str_SceneToLoad = "San_GamePlay";
        SceneManager.LoadScene("LoadingScene");
    }
}
