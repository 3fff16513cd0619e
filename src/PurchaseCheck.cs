/*
 * Manages the store's purchase buttons. Each click forwards a purchase request to
 * ExternalInterfaceHandler with OnInAppReturn as the callback, and that callback shows a toast,
 * applies the unlock to StaticVariables and hides buttons that no longer apply. Start runs the
 * same checks, so items already owned are hidden on load.
 */
using UnityEngine;

public class PurchaseCheck : MonoBehaviour {

	public GameObject mg_NoAds , mg_UnlockAllLevels , mg_UnlockAllUpgrades , mg_UnlockAll;

	// Use this for initialization
	void Start () {
		Check_Btns ();
		CheckForNoAds ();
	}
	

	public void OnBtnClick(string _str){
		
		switch (_str) {
		case "Btn_NoAds":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.NoAds , OnInAppReturn);
			break;
		case "Btn_UnlockAllLevels":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels , OnInAppReturn);
			
			break;
		case "Btn_UnlockAllUpgrades":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades , OnInAppReturn);
			
			break;
			
		case "Btn_UnlockAll":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades , OnInAppReturn);
			
			break;
		}
	}
	
	/// <summary>
	/// The no-ads button is visible exactly when the NoAds status is false.
	/// </summary>
	void CheckForNoAds(){
		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.NoAds))
			mg_NoAds.SetActive(false);
		else
			mg_NoAds.SetActive (true);
	}	
	
	public void OnInAppReturn(eBUTTON_CALL_STATE mState){
		
		switch (mState) {
		case eBUTTON_CALL_STATE.NoAds:
			
			CheckForNoAds ();
			break;
		case eBUTTON_CALL_STATE.UnlockAllUpgrades:
			
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations !, All Vehicels Unlocked Successfully..!!");
			// Vehicles count as all unlocked when the unlocked string equals the reference string,
			// so copying it here passes the test in Check_Btns.
			StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
			Check_Btns ();
			break;
		case eBUTTON_CALL_STATE.UnlockAllLevels:
			
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations !, All Levels Unlocked Successfully..!!");
			StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
			Check_Btns ();
			break;
		case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
			
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations !, All Levels & Vehicles Unlocked Successfully..!!");
			StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
			StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
			Check_Btns ();
			break;
		}   
	}   
	
	/// <summary>
	/// Buttons are only hidden here, never shown again. The combined button hides only when both
	/// tests pass: for example, 20 of 20 levels with a vehicle string that differs from the
	/// reference leaves it visible.
	/// </summary>
	void Check_Btns(){
		if (StaticVariables.iUnlockLevels == StaticVariables.iTotalLevels)
			mg_UnlockAllLevels.SetActive (false);
		
		if (StaticVariables.strUnlockedVehicles == StaticVariables.strUnlockedVehiclesRef)
			mg_UnlockAllUpgrades.SetActive (false);
		
		if (StaticVariables.iUnlockLevels == StaticVariables.iTotalLevels && StaticVariables.strUnlockedVehicles == StaticVariables.strUnlockedVehiclesRef)
			mg_UnlockAll.SetActive (false);
	}
}
