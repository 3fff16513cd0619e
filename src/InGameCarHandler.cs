using UnityEngine;

/// <summary>
/// Holds the level's vehicles; mg_Vehicles is indexed by StaticVariables.iSelectedCar.
/// </summary>
public class InGameCarHandler : MonoBehaviour
{
    public static InGameCarHandler instance;
    public GameObject[] mg_Vehicles;

    void Awake()
    {
        instance = this;
    }

    public GameObject GetCharSelected()
    {
        return mg_Vehicles[StaticVariables.iSelectedCar];
    }

    /// <summary>
    /// The revive video was watched: the car goes back to the current level's save point, stopped,
    /// with its fire out, and play goes on.
    /// </summary>
    public void Call_VideoSuccesEvent()
    {
        GameObject car = GetCharSelected();
        Transform savePoint = InGameUIHandler.Instance._Levels[StaticVariables.iCurrentLevel - 1].GetComponent<SavePointHandler>().mg_CurrentSavePoint.transform;
        car.transform.position = savePoint.position;
        car.transform.rotation = savePoint.rotation;
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        VehicleController vehicle = car.GetComponent<VehicleController>();
        if (vehicle.obj_Fire)
        {
            vehicle.obj_Fire.SetActive(false);
        }
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelFailResume);
        }
        StaticVariables.mGameState = eGameState.GamePlay;
    }
}
