/*
 * Drives the vehicle-upgrade screen and its switches to the store and level selection. Unlocks are
 * kept in StaticVariables.strUnlockedVehicles as one character per vehicle index, where '1' means
 * unlocked. OnBtnClick receives button names and either moves mi_VehicleID, changes page through
 * Call_Page, or buys a vehicle. Showing a vehicle is staged by timers: DisplayVehicle invokes
 * Set_Details 0.25 s later, which moves the camera and refreshes the buttons through
 * Check_Proprties, and DisableVehicle hides the previous car 0.75 s after that. Purchase results
 * return through InappCallBack, and static counters decide when unlock-all popups and ads appear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UpgradeManager : MonoBehaviour
{

    public enum e_PageState
    {
        None,
        Upgrade,
        Store,
        LevelSelection
    }
    /// <summary>
    /// Last page passed to Call_Page.
    /// </summary>
    public e_PageState m_PageState;

    [Header("UI Objs")]
    public Text Text_TotalCoins;
    public GameObject mg_Btns;
    public GameObject mg_Upgrade;
    public GameObject mg_Store;
    public GameObject mg_Levelselect;
    public GameObject mg_Scroll;

    [Header("Upgrade Details")]
    public GameObject mg_VehicleObj;
    public GameObject mg_Stage;
    /// <summary>
    /// Index of the vehicle on show; it indexes mg_Vehicles, mi_VehicleCost, Car_Posi and the
    /// characters of the unlock string, so each needs an entry for every index up to 19.
    /// </summary>
    public int mi_VehicleID;
    public GameObject[] mg_Vehicles;
    public int[] mi_VehicleCost;

    public GameObject mg_BtnNext;
    public GameObject mg_BtnPrev;
    public GameObject mg_BtnFB;
    public GameObject mg_BtnBuy;
    public GameObject mg_BtnPlay;

    public Text Text_VehicleCost;

    /// <summary>
    /// Set in Awake, so it points at the most recently awoken instance.
    /// </summary>
    public static UpgradeManager _instance = null;

    /// <summary>
    /// Static counters of page visits, kept across scene loads for the app session and used to pace
    /// the unlock-all popups.
    /// </summary>
    public static int _iVehiclecount;
    public static int _iLevelscount;

    public Transform mt_StPoint;
    public Transform mt_EndPoint;
    public Transform mt_ShowcasePos;

    [Header(" InApp Texts")]
    public Text[] Text_InappText;

    public Transform[] Car_Posi;
    public GameObject UpgradeCam, HandSymbol;
    /// <summary>
    /// Direction of the last Next/Prev move, read later by DisableVehicle to know which neighbour
    /// to hide.
    /// </summary>
    bool is_Next, is_Prev;
    /// <summary>
    /// Count closes of the unlock-all popups: upgrades (vehicles) and levels.
    /// </summary>
    public static int TwoTimesForUpgrades, TwoTimesForLevels;
    [Header("Extra Popups")]
    public GameObject mg_UAVehicles;
    public GameObject mg_UALevels;



    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // The hand hint shows only on the very first run; creating the key here hides it on every
        // later start.
        if (!PlayerPrefs.HasKey("HandSymbol"))
        {
            PlayerPrefs.SetInt("HandSymbol", 1);
            HandSymbol.SetActive(true);
            Debug.Log("000000000000000000000000000");
        }
        else
        {
            HandSymbol.SetActive(false);
            Debug.Log("11111111111111111111111111");
        }

        Update_CoinsText();


        // Starts on the vehicle chosen last time.
        mi_VehicleID = StaticVariables.iSelectedCar;
        Debug.Log("---- Selected Vehicle:::: " + mi_VehicleID);

        Call_Page(e_PageState.Upgrade);

        // Set after Call_Page, but before the delayed Set_Details runs, so vehicle 0 takes the
        // is_Next branch; DisableVehicle then hides nothing because the ID is 0.
        if (mi_VehicleID == 0)
        {
            is_Next = true;
        }

        // Differing from the reference string means at least one vehicle is still locked.
        if (StaticVariables.strUnlockedVehicles != StaticVariables.strUnlockedVehiclesRef)
        {
            AudioListener.volume = StaticVariables.iSoundStatus;
        }

        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Menu);
        }

        // Each text index is the buy-button index passed to getStringForBuyButtons.
        for (int i = 0; i < Text_InappText.Length; i++)
        {
            Text_InappText[i].text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(i);
        }

        // Offers the unlock-all-upgrades purchase when unlocked levels is exactly 3 or 6, a
        // vehicle is still locked and the "inappupgrade" flag is 1; clearing the flag stops
        // repeats until something sets it again.
        if ((StaticVariables.iUnlockLevels == 3 && (StaticVariables.strUnlockedVehicles != StaticVariables.strUnlockedVehiclesRef) && PlayerPrefs.GetInt("inappupgrade") == 1) || (StaticVariables.iUnlockLevels == 6 && (StaticVariables.strUnlockedVehicles != StaticVariables.strUnlockedVehiclesRef) && PlayerPrefs.GetInt("inappupgrade") == 1))
        {
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, InappCallBack);
            PlayerPrefs.SetInt("inappupgrade", 0);
        }
    }
    void Call_AD()
    {
    }
    void Call_Page(e_PageState mstate)
    {
        Debug.Log("mstate:==" + mstate);
        m_PageState = mstate;

        // Each case tweens its own page in and the others out; Upgrade does not tween mg_Btns in
        // itself, because Check_Proprties does so once Set_Details runs.
        switch (mstate)
        {
            case e_PageState.Upgrade:
                mg_VehicleObj.SetActive(true);
                DisplayVehicle();
                mg_Scroll.SetActive(false);
                mg_Levelselect.GetComponent<PageAnimHandler>().Call_TweenOut();
                mg_Upgrade.GetComponent<PageAnimHandler>().Call_TweenIn();
                mg_Store.GetComponent<PageAnimHandler>().Call_TweenOut();

                // The short delay lets the page tween start before the popup check.
                Invoke("Call_UpgradesInapp", 0.10f);

                break;
            case e_PageState.Store:
                mg_Scroll.SetActive(false);
                mg_VehicleObj.SetActive(false);
                mg_Upgrade.GetComponent<PageAnimHandler>().Call_TweenOut();
                mg_Btns.GetComponent<PageAnimHandler>().Call_TweenOut();
                mg_Levelselect.GetComponent<PageAnimHandler>().Call_TweenOut();
                mg_Store.GetComponent<PageAnimHandler>().Call_TweenIn();
                break;
            case e_PageState.LevelSelection:
                mg_VehicleObj.SetActive(false);
                mg_Scroll.SetActive(true);
                // Flag for another scene; it is only set here.
                StaticVariables.IsShowCameraInStart = true;

                mg_Levelselect.GetComponent<PageAnimHandler>().Call_TweenIn();
                mg_Upgrade.GetComponent<PageAnimHandler>().Call_TweenOut();
                mg_Btns.GetComponent<PageAnimHandler>().Call_TweenOut();
                mg_Store.GetComponent<PageAnimHandler>().Call_TweenOut();
                ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Upgrades, StaticVariables.iCurrentLevel);

                Invoke("Call_LevelsInapp", 0.10f);

                break;
        }
    }

    void Call_LevelsInapp()
    {
        // Counts level-selection visits only while some level is still locked; on the fourth, the
        // unlock-all-levels popup opens and the count restarts. For example, visits 1 to 3 only
        // count, and visit 4 opens the popup and resets to 0.
        if (StaticVariables.iUnlockLevels != StaticVariables.iTotalLevels)
        {
            _iLevelscount++;
            if (_iLevelscount == 4)
            {
                _iLevelscount = 0;
                Call_UnlockAllLevelsPage(true);
            }
        }
    }

    void Call_UpgradesInapp()
    {
        // Same pacing for vehicles, but every third Upgrade-page visit while any vehicle is
        // locked.
        if (StaticVariables.strUnlockedVehicles != StaticVariables.strUnlockedVehiclesRef)
        {
            _iVehiclecount++;
            if (_iVehiclecount == 3)
            {
                _iVehiclecount = 0;
                Call_UnlockAllVehiclesPage(true);
            }
        }
    }

    void Update_CoinsText()
    {
        Text_TotalCoins.text = "" + StaticVariables.iTotalCoins;
    }

    /// <summary>
    /// Invoked 1 s after level selection opens; marks the auto interstitial as wanted and repeats
    /// the ads call Call_Page already made.
    /// </summary>
    void LsAddelay()
    {
        Btm_AdmobManager.needAutoInterstitial = AdsPageType.upgradeOrLevelSelection;
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Upgrades, StaticVariables.iCurrentLevel);
    }
    /// <summary>
    /// _str must match a case label exactly, including "Bnt_Buy"; any other value only plays the
    /// click sound.
    /// </summary>
    public void OnBtnClick(string _str)
    {
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
        }
       
        switch (_str)
        {
            case "Btn_Play":
                // One-shot offer of the unlock-all-levels purchase when exactly 4 levels are
                // unlocked and the "inalllevels" flag is 1. Play then continues below regardless
                // of the purchase.
                if ((StaticVariables.iUnlockLevels == 4) && (StaticVariables.iUnlockLevels != StaticVariables.iTotalLevels && PlayerPrefs.GetInt("inalllevels") == 1))
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, InappCallBack);
                    PlayerPrefs.SetInt("inalllevels", 0);
                }

                    char[] TempChar = StaticVariables.strUnlockedVehicles.ToCharArray();
                    Debug.Log("TempChar [mi_VehicleID]:==" + TempChar[mi_VehicleID]);
                    // An unlocked car opens level selection. Locked vehicle 1 is earned by
                    // sharing, and any other locked car goes to the coin purchase.
                    if (TempChar[mi_VehicleID] == '1')
                    {

                        // Both branches store the selected car, open level selection and schedule
                        // LsAddelay; they differ only in the order of the first two steps.
                        if (!StaticVariables.isShowLevelsPage)
                        {
                            StaticVariables.iSelectedCar = mi_VehicleID;
                            Call_Page(e_PageState.LevelSelection);

                            Invoke("LsAddelay", 1f);
                        }
                        else
                        {
                            Call_Page(e_PageState.LevelSelection);
                            StaticVariables.iSelectedCar = mi_VehicleID;
                            Debug.Log("---- Play ");

                            Invoke("LsAddelay", 1f);

                        }
                    }
                    else if (mi_VehicleID == 1)
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, InappCallBack);
                        // Grants vehicle 1 after 1 s without waiting for the share callback.
                        Invoke("OnShareSuccess", 1f);
                    }
                    else
                    {
                        PurchaseCheck();
                    }
                break;
            case "Btn_Store":
                Call_Page(e_PageState.Store);
                Debug.Log("---- Play ");
                break;
            case "Btn_UpBack":
                mg_VehicleObj.SetActive(false);
                // The target scene is recorded before LoadingScene is loaded.
                StaticVariables.str_SceneToLoad = "San_Menu";
                SceneManager.LoadScene("LoadingScene");
                break;
            case "Bnt_Buy":
                PurchaseCheck();
                break;
            case "Btn_FBShare":
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, InappCallBack);
                Invoke("OnShareSuccess", 1f);
                break;
            case "Btn_NextUpgrade":
                // 19 is the highest vehicle index, so Next stops there and Prev stops at 0.
                if (mi_VehicleID < 19)
                {
                    is_Next = true;
                    is_Prev = false;
                    mi_VehicleID++;
                    DisplayVehicle();
                }
                break;
            case "Btn_PrevUpgrade":
                if (mi_VehicleID != 0)
                {
                    is_Prev = true;
                    is_Next = false;
                    mi_VehicleID--;
                    DisplayVehicle();
                }
                break;
            case "Btn_MG":
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                break;
            case "Btn_LSBack":
                Call_Page(e_PageState.Upgrade);
                break;
            case "Btn_UnlockAllLevels":

                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, InappCallBack);
                break;

            case "Btn_UnlockAllUpgrades":

                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, InappCallBack);
                break;

            case "Btn_UnlockAll":

                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades, InappCallBack);
                break;

            case "Btn_FreeCash":
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                break;
            case "Btn_CloseUnlockVehicles":
                // Every second close of the vehicles popup requests an interstitial ad and
                // restarts the count; the levels popup below keeps its own separate count.
                TwoTimesForUpgrades++;
                print("TwoTimesForUpgrades==================" + TwoTimesForUpgrades);
                Call_UnlockAllVehiclesPage(false);
                if (TwoTimesForUpgrades == 2)
                {
                    print("FOR TWO TIMES");
                    Btm_AdmobManager.needAutoInterstitial = AdsPageType.upgradeOrLevelSelection;
                    ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Upgrades, StaticVariables.iCurrentLevel);
                    TwoTimesForUpgrades = 0;
                }
                break;
            case "Btn_CloseUnlockLevels":
                TwoTimesForLevels++;
                print("TwoTimesForLevels==================" + TwoTimesForLevels);
                Call_UnlockAllLevelsPage(false);
                if (TwoTimesForLevels == 2)
                {
                    print("FOR TWO TIMES");
                    Btm_AdmobManager.needAutoInterstitial = AdsPageType.upgradeOrLevelSelection;
                    ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Upgrades, StaticVariables.iCurrentLevel);
                    TwoTimesForLevels = 0;
                }
                break;
            default:
                break;
        }
    }

    void DisplayVehicle()
    {
        // Next is hidden on the last vehicle. On the first vehicle, Prev only has its Image
        // disabled rather than the object deactivated.
        if (mi_VehicleID < 19)
        {
            mg_BtnNext.SetActive(true);
        }
        else
        {
            mg_BtnNext.SetActive(false);
        }
        if (mi_VehicleID < 1)
        {
            mg_BtnPrev.GetComponent<Image>().enabled = false;
        }
        else
        {
            mg_BtnPrev.GetComponent<Image>().enabled = true;
        }

        Invoke("Set_Details", 0.25f);
    }

    /// <summary>
    /// Hides the neighbour left behind: moving next from 4 to 5 hides car 4, and moving back from 5
    /// to 4 hides car 5.
    /// </summary>
    IEnumerator DisableVehicle(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (is_Next && mi_VehicleID != 0)
            mg_Vehicles[(mi_VehicleID - 1)].SetActive(false);
        if (is_Prev)
            mg_Vehicles[(mi_VehicleID + 1)].SetActive(false);

        mg_Stage.GetComponent<RotateObject>().enabled = true;
    }

    void Set_Details()
    {
        // Stops the turntable and resets it to a fixed angle so each car is framed the same way;
        // DisableVehicle turns it back on.
        mg_Stage.GetComponent<RotateObject>().enabled = false;
        mg_Stage.transform.rotation = Quaternion.Euler(0, 205.8f, 0);
        if (is_Next)
        {
            mg_Vehicles[mi_VehicleID].SetActive(true);

            // Stopping any running tween first keeps rapid Next/Prev presses from stacking camera
            // moves. The rotation snaps at once, while the position eases over 0.75 s in local
            // space.
            iTween.Stop(UpgradeCam);
            UpgradeCam.transform.rotation = Car_Posi[mi_VehicleID].rotation;
            iTween.MoveTo(UpgradeCam, iTween.Hash("position", Car_Posi[mi_VehicleID].position, "time", 0.75f, "islocal", true, "easetype", iTween.EaseType.linear));

            Check_Proprties();
        }
        else if (is_Prev)
        {
            mg_Vehicles[mi_VehicleID].SetActive(true);
            iTween.Stop(UpgradeCam);
            UpgradeCam.transform.rotation = Car_Posi[mi_VehicleID].rotation;
            iTween.MoveTo(UpgradeCam, iTween.Hash("position", Car_Posi[mi_VehicleID].position, "time", 0.75f, "islocal", true, "easetype", iTween.EaseType.linear));

            Check_Proprties();
        }
        else
        {
            mg_Vehicles[mi_VehicleID].SetActive(true);
            iTween.Stop(UpgradeCam);
            UpgradeCam.transform.rotation = Car_Posi[mi_VehicleID].rotation;
            iTween.MoveTo(UpgradeCam, iTween.Hash("position", Car_Posi[mi_VehicleID].position, "time", 0.75f, "islocal", true, "easetype", iTween.EaseType.linear));

            Check_Proprties();
        }
        // Once the camera has arrived, the car left behind is hidden and the turntable turns again.
        StartCoroutine(DisableVehicle(0.75f));
    }

    void Check_Proprties()
    {
        // Chooses the action button for mi_VehicleID: Play when unlocked, the share button for
        // locked vehicle 1, or Buy with the cost from mi_VehicleCost.
        char[] TempChar = StaticVariables.strUnlockedVehicles.ToCharArray();
        if (TempChar[mi_VehicleID] == '1')
        {
            mg_BtnPlay.SetActive(true);
            mg_BtnBuy.SetActive(false);
            mg_BtnFB.SetActive(false);
        }
        else if (mi_VehicleID == 1)
        {
            mg_BtnFB.SetActive(true);
            mg_BtnBuy.SetActive(false);
        }
        else
        {
            Text_VehicleCost.text = "" + mi_VehicleCost[mi_VehicleID];
            mg_BtnBuy.SetActive(true);
            mg_BtnFB.SetActive(false);
        }
        mg_Btns.GetComponent<PageAnimHandler>().Call_TweenIn();
        // Needs LevelSelectionHandler._instance to exist whenever a vehicle is shown or unlocked.
        LevelSelectionHandler._instance.Check_BtnVis();
    }

    void PurchaseCheck()
    {
        // The cost may equal the balance. For example, a cost of 500 against 800 coins leaves 300
        // and marks the character at mi_VehicleID as '1'; short of coins, the unlock-all-upgrades
        // purchase is offered instead.
        if (mi_VehicleCost[mi_VehicleID] <= StaticVariables.iTotalCoins)
        {
            Debug.Log("---- Purchase  Success");
            StaticVariables.iTotalCoins -= mi_VehicleCost[mi_VehicleID];
            Update_CoinsText();

            char[] TempChar = StaticVariables.strUnlockedVehicles.ToCharArray();
            TempChar[mi_VehicleID] = '1';
            StaticVariables.strUnlockedVehicles = "";
            // Rebuilds the unlock string from the edited array, keeping its length and the other
            // vehicles' flags.
            for (int i = 0; i < TempChar.Length; i++)
            {
                StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehicles + TempChar[i].ToString();
            }

            ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Selected Vehicle Unlocked..!!");
            Check_Proprties();
        }
        else
        {
            Debug.Log("----  Call Inapp Purchase");
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, InappCallBack);
        }
    }

    /// <summary>
    /// Maps the state reported back by ExternalInterfaceHandler to the matching unlock;
    /// FreeCash_Youtube and unknown states do nothing.
    /// </summary>
    public void InappCallBack(eBUTTON_CALL_STATE mState)
    {
        switch (mState)
        {
            case eBUTTON_CALL_STATE.FBShare:
                OnShareSuccess();
                break;
            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
                UnlockAllUpgrades();
                LevelSelectionHandler._instance.Check_BtnVis();
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                LevelSelectionHandler._instance.Unlock_AllLevels();
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
                LevelSelectionHandler._instance.Unlock_AllLevels();
                UnlockAllUpgrades();
                LevelSelectionHandler._instance.Check_BtnVis();
                break;
            case eBUTTON_CALL_STATE.FreeCash_Youtube:
                break;
            default:
                break;
        }
    }

    void OnShareSuccess()
    {

        // Always unlocks index 1, the share-reward vehicle, whatever vehicle is on show;
        // Check_Proprties then refreshes the buttons for the current one.
        char[] TempChar = StaticVariables.strUnlockedVehicles.ToCharArray();
        TempChar[1] = '1';
        StaticVariables.strUnlockedVehicles = "";
        for (int i = 0; i < TempChar.Length; i++)
        {
            StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehicles + TempChar[i].ToString();
        }

        ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Selected Vehicle Unlocked..!!");
        Check_Proprties();
    }
    void UnlockAllUpgrades()
    {
        // Copying the reference string makes the unlock string equal to it, which the rest of the
        // code treats as every vehicle unlocked.
        StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
        ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Vehicels Unlocked Successfully..!!");
        LevelSelectionHandler._instance.Check_BtnVis();
        Check_Proprties();
    }

    //--- Functions used for Extra popups
    public void Call_UnlockAllVehiclesPage(bool _status)
    {
        // Shows or hides the unlock-all-vehicles popup; true comes from the visit counter and
        // false from its close button.
        mg_UAVehicles.SetActive(_status);
    }
    public void Call_UnlockAllLevelsPage(bool _status)
    {
        mg_UALevels.SetActive(_status);
    }
}
