// Replacement for the car-controller asset's on-screen controls (not the asset's code), written
// from the game's calls: it applies the stored choice between steering wheel and buttons.
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
    public GameObject steeringWheel, buttons;

    public void ControlsSet()
    {
        StaticVariables.mControlState = (eCONTROLS)PlayerPrefs.GetInt(StaticVariables.sv_iprefControls, (int)eCONTROLS.Button);
        steeringWheel.SetActive(StaticVariables.mControlState == eCONTROLS.Steering);
        buttons.SetActive(StaticVariables.mControlState == eCONTROLS.Button);
        InGameUIHandler.Instance.ChangeImage();
    }

    public void ChangeControls()
    {
        var next = StaticVariables.mControlState == eCONTROLS.Steering ? eCONTROLS.Button : eCONTROLS.Steering;
        PlayerPrefs.SetInt(StaticVariables.sv_iprefControls, (int)next);
        ControlsSet();
    }
}
