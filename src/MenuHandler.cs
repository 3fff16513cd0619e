/*
 * Drives the main menu. On Start it shows page 0, applies the stored sound level, fills the coin
 * and in-app price texts, seeds two PlayerPrefs keys and triggers menu ads. Buttons route through
 * OnBtnClick by name, which switches pages with Enable_UIObj, loads a scene or forwards the
 * request to ExternalInterfaceHandler. Sign-in, rate and sound indicators are refreshed after
 * short Invoke delays by rereading status from ExternalInterfaceHandler or StaticVariables.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuHandler : MonoBehaviour {

	/// <summary>
	/// Reassigned in each Awake, so it points to the menu loaded most recently.
	/// </summary>
	public static MenuHandler _instance = null;

	/// <summary>
	/// Pages are indexed by the ID given to Enable_UIObj: OnBtnClick uses 0 for the main page, 1
	/// for settings and 2 for the store.
	/// </summary>
	public GameObject[] mg_UIObjs;

	public int mi_PageID;

	public Text Text_TotalCoins;
	public GameObject Text_SoundOn, Text_SoundOff;
	public GameObject Btn_Rate;

	public GameObject spr_SignIn, spr_SignOut;

	[Header(" InApp Texts")]
	public Text[] Text_InappText;

	public GameObject seventyfiveDiscount_Btn;
	/// <summary>
	/// Static, so it keeps counting across scene reloads and grows by one on every Start of this
	/// menu in the running session.
	/// </summary>
	public static int DCountBtn;

	void Awake(){
		_instance = this;
	}
	
	// Use this for initialization
	void Start () {
	// The discount button is hidden on every load and shown below only when DCountBtn is exactly
	// 2, so only the second menu load shows it.
	seventyfiveDiscount_Btn.SetActive(false);
		StaticVariables.isShowLevelsPage = true;

		Enable_UIObj (0);
		
		// The int status is used directly as volume: 1 gives full volume and 0 mutes.
		AudioListener.volume = StaticVariables.iSoundStatus;

		Update_CoinsText ();

		SetSocialButtonVisibility ();

		Invoke ("CheckSignInState", 0.5f);

		if (SoundsHandler.Instance) {
			SoundsHandler.Instance.OnChangeBGSound (eBGSoundSource.Menu);
		}

		// Each price text gets the buy-button string for its own index, so the array order decides
		// which product label lands where.
		for (int i = 0; i < Text_InappText.Length; i++) {
			Text_InappText [i].text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (i);
		}

		// Both keys are set to 1 only when absent, and stored values are left unchanged.
		if (!PlayerPrefs.HasKey ("inappupgrade")) {
			PlayerPrefs.SetInt("inappupgrade",1);
		}
		if (!PlayerPrefs.HasKey ("inalllevels")) {
			PlayerPrefs.SetInt("inalllevels",1);
		}
		DCountBtn++;
		if (DCountBtn == 2) {
			seventyfiveDiscount_Btn.SetActive (true);
		}

		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls (eADS_STATE.Menu, StaticVariables.iCurrentLevel);

	}

	/// <summary>
	/// This only hides the rate button when the rate status is true and never shows it again.
	/// </summary>
	public void SetSocialButtonVisibility(){
		if (ExternalInterfaceHandler.Instance.getSocialButtonStatus (eBUTTON_CALL_STATE.Rate))
			Btn_Rate.SetActive (false);
	}
	
	public void OnSignedInResponse(){
		Debug.Log ("---- Sign OUT");
		spr_SignIn.SetActive (false);
		spr_SignOut.SetActive (true);

	}
	
	public void OnSignedOutResponse(){
		Debug.Log ("---- Sign IN");
		spr_SignIn.SetActive (true);
		spr_SignOut.SetActive (false);
		
	}
	
	void CheckSignInState(){
		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.SignIn))
			OnSignedInResponse();
		
		else
			OnSignedOutResponse();			
		
	}

	/// <summary>
	/// The click sound plays first, and a name with no matching case does nothing further.
	/// </summary>
	public void OnBtnClick(string _str){
		if (SoundsHandler.Instance) {
			SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.Button);
		}

		switch (_str) {
		case "Btn_Play":
			// The target scene name is stored before LoadingScene is loaded.
			StaticVariables.str_SceneToLoad = "San_Upgrade";
			SceneManager.LoadScene ("LoadingScene");
			break;
		case "Btn_Settings":
			CheckSignInState();
			Enable_UIObj (1);
			break;
		case "Btn_Store":
			Enable_UIObj (2);
			break;
		case "Btn_MG":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames , null);
			break;
		case "Btn_LB":
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowLeaderboard , 0);
			break;
		case "Btn_Ach":
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowAchievement , 0);
			break;
		case "Btn_Rate":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate , null);
			// Visibility is rechecked 1.5 seconds after the rate request, which hides the button
			// once the status reports true.
			Invoke("SetSocialButtonVisibility" , 1.5f);
			break;
		case "Btn_SignIn":
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SignIn , 0);
			break;
		case "Btn_Sound":
			SoundsHandler.Instance.ChangeSoundState();
			// The labels are refreshed 0.1 seconds later from iSoundStatus, after ChangeSoundState
			// has run.
			Invoke("checkForSoundButtons" , 0.1f);
			break;
		case "Btn_SetBack":
			Enable_UIObj (0);
			break;
		case "Btn_FreeCash":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds , null);
			
			break;
		case "Btn_FreeGift":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_GiftBox , null);
			
			break;
		case "Btn_Promo":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.PromoCode , null);		
			break;
		}
	}

	public void CallBackReturn(eBUTTON_CALL_STATE mstate){
		
		switch (mstate) {
		case eBUTTON_CALL_STATE.PromoCode:
			
			break;
		}		
	}
	/// <summary>
	/// Exactly one label stays active: a status of 1 shows On, and any other value shows Off.
	/// </summary>
	void checkForSoundButtons(){

		if (StaticVariables.iSoundStatus == 1) {
			Text_SoundOff.SetActive (false);
			Text_SoundOn.SetActive(true);
		} else {
			Text_SoundOn.SetActive (false);
			Text_SoundOff.SetActive(true);
		}
		
	}
	public void Update_CoinsText(){
		Text_TotalCoins.text = ""+StaticVariables.iTotalCoins;
	}

	/// <summary>
	/// Every page is tweened out and scaled to zero, including the target, which is then scaled
	/// back to one and tweened in; ID must be a valid index, or an out-of-range exception is
	/// thrown.
	/// </summary>
	public void Enable_UIObj(int ID){		
		for (int i = 0; i < mg_UIObjs.Length; i++) {
			mg_UIObjs[i].GetComponent<PageAnimHandler>().Call_TweenOut();
			mg_UIObjs[i].transform.localScale = Vector3.zero;
		}
		mg_UIObjs [ID].transform.localScale = Vector3.one;
		mg_UIObjs [ID].GetComponent<PageAnimHandler> ().Call_TweenIn ();
	}
}
