/*
 * Runs the in-game interface of a driving scene, including vehicle selection, the coin shop, free
 * cash, pause, the revive and double-reward popups, and the level complete and level failed pages.
 * OnButtonClick turns a button name into an action only for the page named by the shared
 * StaticVariables.mGameState, so each page transition first sets the state to None and the page
 * coroutines later set it again. Ads, purchases and shares go through ExternalInterfaceHandler,
 * and results come back through OnInAppReturn, which grants coins or unlocks in StaticVariables.
 * At the end of a run the win or fail page turns airtime, level number and a per-second counter
 * into coins. Many steps are reached by name through Invoke, StartCoroutine strings or iTween
 * onupdate, so renaming those methods breaks them silently.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class InGameUIHandler : MonoBehaviour
{

    /// <summary>
    /// Static handle that other scripts use to reach this handler. Awake sets it, OnEnable sets it
    /// only when it is empty, and OnDisable clears it.
    /// </summary>
    public static InGameUIHandler Instance = null;
    public bool isTesting = false;
    public int _iTestingLevelNo = 1;
    /// <summary>
    /// OnEnable gives this material a random entry from _textures each time the object is enabled.
    /// </summary>
    public Material _mat;
    public Texture[] _textures;
    /// <summary>
    /// Indexed by the 1-based StaticVariables.iCurrentLevel minus one, so level 1 uses element 0.
    /// </summary>
    public GameObject[] _Levels;
    public GameObject mg_HelpObj, mg_TaskObj;
    /// <summary>
    /// Current alpha of the fade image. Each fade starts from this value, so a fade that starts
    /// mid-way continues from the alpha already shown instead of jumping.
    /// </summary>
    float alphaVal = 1.0f;
    /// <summary>
    /// Page that opened the coin shop. Only the CoinShop button sets it, and the shop's Back button
    /// reads it to decide whether to reopen vehicle selection.
    /// </summary>
    eGameState mPrevState;



    [Header("STORE BUTTONS:")]
    public GameObject btn_UnlockVehicles_VS;
    public GameObject btn_UnlockVehicles_LC;
    public GameObject btn_UnlockLevels_LF;

    [Header("FADE ::")]
    public Image _img;
    [Header("PAGES ::")]
    public GameObject obj_Rate;
    public GameObject obj_Share;
    public GameObject obj_VS, obj_Shop, obj_CC, obj_InGame, obj_FreeCash, obj_CoinShop, obj_Free500, obj_Pause, obj_LC, obj_LF;
    [Header("SOCIAL BUTTONS:")]
    public GameObject btn_Rate;
    public GameObject btn_FC_FB, btn_FC_INSTA, btn_FC_TWEET, btn_FC_YOUTUBE;
    public GameObject obj_PlusButton;
    public Text txt_Rewards, txt_AirTimeRewards, txt_DestructionRewards, txt_LevelsRewards;
    public Text txt_Rewards_LF, txt_AirTimeRewards_LF, txt_DestructionRewards_LF, txt_LevelsRewards_LF;
    /// <summary>
    /// Reward parts kept between the double-reward preview and the win or fail page. Each page
    /// recomputes them before it adds coins.
    /// </summary>
    int rewards, airtimeRewards, levelRewards, destructionRewards;
    public Text txt_AirTimeLC, txt_AirTimeLF;
    public GameObject _2XButton, obj_bestScore;
    /// <summary>
    /// Number of stars ShowLCPage lights. It must not exceed mg_Stars.Length, because the loop
    /// indexes mg_Stars directly.
    /// </summary>
    public int i_levelStar = 0;

    [Header("VC:")]
    public GameObject obj_Locked, obj_Unlocked, obj_BuyBtn, obj_ShareUnlockBtn, obj_VideoUnlockBtn;
    GameObject obj_SelectedVehicle;
    public CameraSmoothFollow _camScript;
    int[] i_levelScoreArray = new int[15] { 1000, 1250, 1500, 1750, 2000, 2250, 2500, 2750, 3000, 3150, 3300, 3450, 3600, 3750, 4000 };
    /// <summary>
    /// 1-based number of the car the player is near. The value -1 means no car yet, and
    /// OnTriggerCarEnter returns early while it stays below 1.
    /// </summary>
    int selectedCarNo = -1;
    public Text txt_BuyVal, txt_VideoVal;

    public GameObject _Player;
    public GameObject obj_SkipButton;
    public Text txt_Rate, txt_Share;

    public Text txt_AirTimeVal;
    public GameObject Airtime_val;
    /// <summary>
    /// Last airtime value from UpdateAirTime. Rewards multiply it by 100 on a win and by 50 on a
    /// fail.
    /// </summary>
    float i_AirtimeVal = 0.0f;
    public Image _GasImg;

    [Header("DoubleReward UI")]
    public GameObject mg_DbleRewardObj;
    public Text Text_CurrentLvlScore;
    bool _bDbleRewardSuccess;
    public GameObject[] mg_Stars;

    public GameObject mg_ReviveObj;
    public Image img_DamageVal;
    /// <summary>
    /// Seconds counted toward the next step of _damageVal. Update resets it to 0 after each step.
    /// </summary>
    private float _fTimerRewardTime = 0;
    /// <summary>
    /// Raised by one about once per second while the state is GamePlay. The win page pays 15 coins
    /// per step and the fail page pays 10.
    /// </summary>
    public int _damageVal = 0;


    public RCC_MobileButtons script_RCC_Mobile;
    public Image mImg_btnControl;
    public Sprite msprite_Steering, msprite_Button;

    // Use this for initialization
    void Awake()
    {
        // The state is set before anything else so that clicks during the opening fade are handled
        // as vehicle-selection clicks.
        Instance = this;
        StaticVariables.mGameState = eGameState.VehicleSelection;
        // Fades the full-screen image from its current alpha to transparent over 0.25 seconds.
        FadeOut();
        if (StaticVariables.mMode == eMODE.Levels)
        {
            // In Levels mode only this level's root object is switched on here. In other modes the
            // _Levels entries are left as the scene has them.
            _Levels[StaticVariables.iCurrentLevel - 1].SetActive(true);
        }
        // Caches the vehicle that InGameCarHandler reports as selected, so later code has
        // obj_SelectedVehicle before Play is pressed.
        GamePlay();
    }

    void OnEnable()
    {
        if (Instance == null)
            Instance = this;

        // The global listener volume follows the stored sound setting, so the setting applies to
        // every sound in the scene.
        AudioListener.volume = StaticVariables.iSoundStatus;

        // Random.Range with integers excludes the upper bound, so the index falls in 0 to
        // Length-1. With an empty _textures array the next line would index out of range.
        int rand = Random.Range(0, _textures.Length);
        _mat.mainTexture = _textures[rand];
    }

    void OnDisable()
    {
        // Unity's bool conversion treats a destroyed object as false, so only a live reference is
        // cleared here.
        if (Instance)
        {
            Instance = null;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Hides the unlock buttons for content that is already fully unlocked, then hides the
        // social buttons that ExternalInterfaceHandler already reports as done. After that it
        // applies the stored control scheme.
        SetUnlockButtonVisibility();
        SetSocialButtonVisibility();
        ControlsSet();
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.GamePlay);
        }
    }

    #region BUTTON_CLICK_HANDLER
    /// <summary>
    /// Single entry point for UI buttons, keyed by button name. The name only counts when the
    /// current mGameState has a case that lists it. When the state is None, or a name is not listed
    /// for the state, only the click sound and the log run.
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
        }
        Debug.Log("::" + _btnName);
        switch (StaticVariables.mGameState)
        {
            case eGameState.VehicleSelection:
                if (_btnName == "Play")
                {
                    // State None blocks further clicks during the 0.5 second delay before
                    // OnPlayClick, so Play cannot be queued twice.
                    StaticVariables.mGameState = eGameState.None;
                    Invoke("OnPlayClick", 0.5f);
                }
                else if (_btnName == "CoinShop")
                {
                    // Records the origin so that the shop's Back button returns here. OnBuyClick
                    // also comes through this branch when coins are short.
                    mPrevState = eGameState.VehicleSelection;
                    StaticVariables.mGameState = eGameState.None;
                    // The shop starts to show after 0.03 seconds and vehicle selection closes
                    // after 0.05 seconds, so the shop is up before the selection page disappears.
                    StartCoroutine(CloseVehicleSelectionPage(0.05f));
                    StartCoroutine(ShowShopPage(0.03f));
                }
                else if (_btnName == "Free500")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                }
                else if (_btnName == "FreeCash")
                {
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(CloseVehicleSelectionPage(0.05f));
                    StartCoroutine(ShowFreeCashPage(0.03f));
                }
                else if (_btnName == "Buy")
                {
                    OnBuyClick();
                }
                else if (_btnName == "VideoUnlock")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CharacterUnlockVideoAds, OnInAppReturn);
                }
                else if (_btnName == "ShareUnlock")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, OnInAppReturn);
                }
                else if (_btnName == "UnlockVehicles")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, OnInAppReturn);
                }
                else if (_btnName == "Menu")
                {
                    StaticVariables.str_SceneToLoad = "San_Menu";
                    SceneManager.LoadScene("LoadingScene");
                }
                break;
            case eGameState.FreeCash:
                if (_btnName == "Free500")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                }
                else if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(CloseFreeCashPage(0.1f));
                    StartCoroutine(ShowVehicleSelectionPage(0.02f));
                }
                else if (_btnName == "FreeCashLike")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_FB);
                    // After one second the social buttons are checked again, so a button whose
                    // reward is now reported as taken gets hidden. Buttons are only ever hidden,
                    // never shown again here.
                    Invoke("SetSocialButtonVisibility", 1f);
                }
                else if (_btnName == "FreeCashInsta")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Insta);
                    Invoke("SetSocialButtonVisibility", 1f);
                }
                else if (_btnName == "FreeCashTweet")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_twitter);
                    Invoke("SetSocialButtonVisibility", 1f);
                }
                else if (_btnName == "FreeCashYoutube")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Youtube);
                    Invoke("SetSocialButtonVisibility", 1f);
                }
                else if (_btnName == "FreeCashVideo")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShopVideoAds, OnInAppReturn);
                }
                break;
            case eGameState.Shop:
                if (_btnName == "Buy1")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack1, OnInAppReturn);
                }
                else if (_btnName == "Buy2")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack2, OnInAppReturn);
                }
                else if (_btnName == "Buy3")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack3, OnInAppReturn);
                }
                else if (_btnName == "Buy4")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack4, OnInAppReturn);
                }
                else if (_btnName == "Buy5")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack5, OnInAppReturn);
                }
                else if (_btnName == "FreeVideo")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShopVideoAds, OnInAppReturn);
                }
                else if (_btnName == "Free500")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                }
                else if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(CloseShopPage(0.1f));
                    // Back only reopens vehicle selection when that page opened the shop. From any
                    // other origin the shop just closes and the state stays None.
                    if (mPrevState == eGameState.VehicleSelection)
                    {
                        StartCoroutine(ShowVehicleSelectionPage(0.1f));
                    }
                }
                break;
            case eGameState.GamePlay:
                if (_btnName == "Pause")
                {
                    // Before pausing, this sets the interstitial flag and reports the pause to the
                    // ad layer. ShowPausePage then sets the Pause state and stops time.
                    Btm_AdmobManager.needAutoInterstitial = AdsPageType.upgradeOrLevelSelection;
                    ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Upgrades, StaticVariables.iCurrentLevel);
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(ShowPausePage());
                }
                else if (_btnName == "Camera")
                {
                    _camScript.OnCameraButtonChnageCameraPoint();
                }
                else if (_btnName == "Controls")
                {
                    ChangeControls();
                }

                break;
            case eGameState.Pause:
                if (_btnName == "Resume")
                {
                    ClosePausePage();
                }
                else if (_btnName == "Menu")
                {
                    // Time.timeScale is global and survives a scene load, so it is set back to 1
                    // before leaving the paused scene.
                    Time.timeScale = 1f;
                    StaticVariables.isShowLevelsPage = false;
                    StaticVariables.str_SceneToLoad = "San_Upgrade";
                    SceneManager.LoadScene("LoadingScene");
                }
                else if (_btnName == "Retry")
                {
                    // Time has to run again first, because ShowLFPage waits with scaled
                    // WaitForSeconds, which would never finish at timeScale 0. The state is forced
                    // to None after ClosePausePage has set it to GamePlay, so gameplay buttons
                    // stay inactive during the 0.5 second wait.
                    Time.timeScale = 1f;
                    ClosePausePage();
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(Instance.ShowLFPage(0.5f));
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                }
                break;
            case eGameState.LevelWin:
                if (_btnName == "Menu")
                {
                    StaticVariables.isShowLevelsPage = false;
                    StaticVariables.str_SceneToLoad = "San_Upgrade";
                    SceneManager.LoadScene("LoadingScene");
                }
                else if (_btnName == "Play")
                {
                    // The flag is set before OnNextClick loads the upgrade scene through
                    // LoadingScene with comingFrom set to 1.
                    StaticVariables.isShowLevelsPage = true;
                    OnNextClick();
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                }
                else if (_btnName == "WhatsAppShare")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.WhatsAppShare);
                }
                else if (_btnName == "FBShare")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare);
                }
                else if (_btnName == "Free500")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                }
                else if (_btnName == "FreeGift")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_GiftBox);
                }
                else if (_btnName == "UnlockVehicles")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, OnInAppReturn);
                }
                else if (_btnName == "2X")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RewardVideoAds, OnInAppReturn);
                }
                break;
            case eGameState.LevelFailed:
                if (_btnName == "Menu")
                {
                    StaticVariables.isShowLevelsPage = false;
                    StaticVariables.str_SceneToLoad = "San_Upgrade";
                    SceneManager.LoadScene("LoadingScene");
                }
                else if (_btnName == "Retry")
                {
                    // Retry on the fail page leaves by the same route as Menu: isShowLevelsPage is
                    // false and the next scene is the upgrade scene.
                    StaticVariables.isShowLevelsPage = false;
                    StaticVariables.str_SceneToLoad = "San_Upgrade";
                    SceneManager.LoadScene("LoadingScene");
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                }
                else if (_btnName == "Free500")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                }
                else if (_btnName == "UnlockLevels")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, OnInAppReturn);
                }
                else if (_btnName == "FreeGift")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_GiftBox);
                }
                break;
            case eGameState.Rate:
                if (_btnName == "RateNow")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate);
                    // After one second LoadNextScene leaves the scene whether or not the rate call
                    // did anything.
                    Invoke("LoadNextScene", 1f);
                }
                else if (_btnName == "RateLater")
                {
                    Invoke("LoadNextScene", 1f);
                }
                break;
            case eGameState.Share:
                if (_btnName == "ShareNow")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare);
                    Invoke("LoadNextScene", 1f);
                }
                else if (_btnName == "ShareLater")
                {
                    Invoke("LoadNextScene", 1f);
                }
                break;
        }
    }

    /// <summary>
    /// Callback that ExternalInterfaceHandler invokes with the request that finished. It grants the
    /// matching reward. States not listed here, including ones sent without this callback, do
    /// nothing.
    /// </summary>
    public void OnInAppReturn(eBUTTON_CALL_STATE mState)
    {
        switch (mState)
        {
            case eBUTTON_CALL_STATE.CharacterUnlockVideoAds:
                OnVideoSuccess();
                break;
            case eBUTTON_CALL_STATE.FBShare:
                OnShareSuccess();
                break;
            case eBUTTON_CALL_STATE.RewardVideoAds:
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Added Double Reward Successfully..!!");
                DbleRewardSuccess();
                break;
            case eBUTTON_CALL_STATE.CoinPack1:
                // Each coin pack adds its configured amount from StaticVariables to the total and
                // names that same amount in the toast.
                StaticVariables.iTotalCoins += StaticVariables._ShopCoin1;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin1 + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.CoinPack2:
                StaticVariables.iTotalCoins += StaticVariables._ShopCoin2;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin2 + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.CoinPack3:
                StaticVariables.iTotalCoins += StaticVariables._ShopCoin3;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin3 + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.CoinPack4:
                StaticVariables.iTotalCoins += StaticVariables._ShopCoin4;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin4 + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.CoinPack5:
                StaticVariables.iTotalCoins += StaticVariables._ShopCoin5;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin5 + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.ShopVideoAds:
                StaticVariables.iTotalCoins += StaticVariables._WatchVideoShop;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._WatchVideoShop + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Vehicels Unlocked Successfully..!!");
                // Copying the reference string makes every vehicle flag match it, which is the
                // condition SetUnlockButtonVisibility checks to hide the vehicle unlock buttons.
                StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
                SetUnlockButtonVisibility();
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Levels Unlocked Successfully..!!");
                // Levels count as fully unlocked once iUnlockLevels reaches iTotalLevels. The call
                // below then hides the level unlock button.
                StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
                SetUnlockButtonVisibility();
                break;
            default:
                break;
        }
    }
    #endregion



    private void SetUnlockButtonVisibility()
    {
        //if Vehicle Unlocked
        // The vehicle unlock button hides only when every flag matches the fully unlocked
        // reference string. Levels count as fully unlocked when iUnlockLevels equals iTotalLevels.
        bool vehiclesUnlocked = StaticVariables.strUnlockedVehicles == StaticVariables.strUnlockedVehiclesRef;
        if (vehiclesUnlocked)
        {
            btn_UnlockVehicles_VS.SetActive(false);
            btn_UnlockVehicles_LC.SetActive(false);
            if (StaticVariables.mGameState == eGameState.VehicleSelection)
            {
                // Refreshes the panel of the car being viewed so it changes to the unlocked view
                // at once. This has no effect while selectedCarNo is still -1.
                OnTriggerCarEnter(selectedCarNo, obj_SelectedVehicle);
            }
        }
        if (StaticVariables.iUnlockLevels == StaticVariables.iTotalLevels)
        {
            btn_UnlockLevels_LF.SetActive(false);
        }
    }

    #region FADE_IN_OUT
    public void FadeIn()
    {
        // iTween calls OnValueChange by name on each update, so that method must stay public and
        // keep its name and float parameter.
        iTween.ValueTo(gameObject, iTween.Hash("from", alphaVal, "to", 1f, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueChange", "onupdatetarget", gameObject));
    }
    public void FadeOut()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", alphaVal, "to", 0f, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueChange", "onupdatetarget", gameObject));
    }

    public void OnValueChange(float valChange)
    {
        // Only the alpha channel changes. The image keeps its RGB color.
        alphaVal = valChange;
        _img.color = new Color(_img.color.r, _img.color.g, _img.color.b, alphaVal);
    }
    #endregion

    #region BUTTON_VISIBILITY
    private void SetSocialButtonVisibility()
    {
        // Each check asks ExternalInterfaceHandler whether that social reward is already taken.
        // When it is, the button is hidden. A false answer leaves the button as it is, so nothing
        // here shows a button again.
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_FB))
        {
            btn_FC_FB.SetActive(false);
        }
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Insta))
        {
            btn_FC_INSTA.SetActive(false);
        }
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_twitter))
        {
            btn_FC_TWEET.SetActive(false);
        }
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Youtube))
        {
            btn_FC_YOUTUBE.SetActive(false);
        }
    }
    #endregion

    #region COINSHOP_HANDLER
    /// <summary>
    /// Shows or hides the plus button and turns the click animation on its parent on or off to
    /// match. The parent must carry a UIButtonClickAnimation component.
    /// </summary>
    private void SetPlusButtonState(bool Visibility)
    {
        obj_PlusButton.SetActive(Visibility);
        obj_PlusButton.transform.parent.GetComponent<UIButtonClickAnimation>().enabled = Visibility;
    }

    /// <summary>
    /// Runs after the given delay. It blocks input with None and hides the plus button, then passes
    /// Shop to the popup's entry animation.
    /// </summary>
    IEnumerator ShowShopPage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        SetPlusButtonState(false);
        obj_Shop.SetActive(true);
        StartCoroutine(obj_Shop.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Shop));
    }
    IEnumerator CloseShopPage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Shop.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    /// <summary>
    /// The state and active flag are set before time stops. The delay runs in scaled time, so it
    /// works only while time is still running.
    /// </summary>
    IEnumerator ShowPausePage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.Pause;
        obj_Pause.SetActive(true);
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Restores time and the GamePlay state, which lets Update's reward counter run again. The
    /// delay parameter is not used.
    /// </summary>
    void ClosePausePage(float delay = 0.0f)
    {
        Time.timeScale = 1f;
        obj_Pause.SetActive(false);
        StaticVariables.mGameState = eGameState.GamePlay;
    }

    #endregion

    #region LEVEL_COMPLETE + SCORE_UPDATE

    /// <summary>
    /// Pops up the double-reward panel and shows a preview of the win total. No coins are added
    /// here, because ShowLCPage adds them.
    /// </summary>
    public IEnumerator ShowDoubleReward(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);

        iTween.ScaleTo(mg_DbleRewardObj, iTween.Hash("y", 1, "time", 0.5f, "easetype", iTween.EaseType.spring));
        levelRewards = 100;
        if (StaticVariables.mMode == eMODE.Levels)
        {
            // Worked example: level 5 gives 1000 + 500 = 1500, and level 25 gives 3500, which the
            // cap below cuts to 3000. Outside Levels mode the base is 100.
            levelRewards = 1000 + Mathf.CeilToInt(100 * (StaticVariables.iCurrentLevel));
        }

        if (levelRewards > 3000)
        {
            levelRewards = 3000;
        }

        // CeilToInt rounds up, so an airtime of 2.345 gives 235. With 12 counter steps the
        // destruction part is 180, and level 5 brings the total to 1500 + 235 + 180 = 1915.
        airtimeRewards = Mathf.CeilToInt(i_AirtimeVal * 100);
        destructionRewards = _damageVal * 15;
        rewards = airtimeRewards + levelRewards + destructionRewards;
        
        Text_CurrentLvlScore.text = ""+ rewards;
    }

    /// <summary>
    /// Collapses the double-reward panel almost at once, then starts the win page after 0.1
    /// seconds. The coroutine is started by its string name, so ShowLCPage must keep that name.
    /// </summary>
    public void OnSkip()
    {
        iTween.ScaleTo(mg_DbleRewardObj, iTween.Hash("y", 0, "time", 0.01f, "easetype", iTween.EaseType.spring));
        StartCoroutine("ShowLCPage",0.1f);
    }

    /// <summary>
    /// Used when the reward video for the double reward finishes. It collapses the panel, starts
    /// the win page by name, sets the success flag and hides the 2X button.
    /// </summary>
    public void DbleRewardSuccess()
    {
        iTween.ScaleTo(mg_DbleRewardObj, iTween.Hash("y", 0, "time", 0.01f, "easetype", iTween.EaseType.spring));
        StartCoroutine("ShowLCPage", 0.1f);
        _bDbleRewardSuccess = true;
        _2XButton.SetActive(false);

        airtimeRewards += airtimeRewards;
        destructionRewards += destructionRewards;

        rewards += rewards;
    }

    /// <summary>
    /// Shows the win page. The four labels are set to 0 first so old numbers do not appear during
    /// the entry animation. After 0.5 seconds it lights stars, recomputes the rewards, adds them to
    /// the coin total once and counts the labels up.
    /// </summary>
    public IEnumerator ShowLCPage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_InGame.SetActive(false);
        Airtime_val.SetActive(false);
        obj_LC.SetActive(true);
        obj_CoinShop.SetActive(true);
        obj_Free500.SetActive(true);
        SetPlusButtonState(false);
        StartCoroutine(obj_LC.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.LevelWin));
        ChangeAirTimeRewards(0);
        ChangeLevelRewards(0);
        ChangeDestructionRewards(0);
        ChangeRewards(0);

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < i_levelStar; i++)
        {
            mg_Stars[i].SetActive(true);
        }

        levelRewards = 100;
        if (StaticVariables.mMode == eMODE.Levels)
        {
            levelRewards = 1000 + Mathf.CeilToInt(100 * (StaticVariables.iCurrentLevel));
        }

        if (levelRewards > 3000)
        {
            levelRewards = 3000;
        }

        airtimeRewards = Mathf.CeilToInt(i_AirtimeVal * 100);
        destructionRewards = _damageVal * 15;
        rewards = airtimeRewards + levelRewards + destructionRewards;

        StaticVariables.iTotalCoins += rewards;
        // The four counters run in parallel from 0 to their final values over 1.5 seconds. iTween
        // calls the Change methods by name with each step.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", airtimeRewards, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeAirTimeRewards", "onupdatetarget", gameObject));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", levelRewards, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeLevelRewards", "onupdatetarget", gameObject));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", destructionRewards, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeDestructionRewards", "onupdatetarget", gameObject));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", rewards, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeRewards", "onupdatetarget", gameObject));
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelComplete);
        }
        // The best score is kept only in FreeRoam mode. PlayerPrefs.GetInt returns 0 when NEWBEST
        // is missing, so the first FreeRoam win always sets a new best.
        if (rewards > PlayerPrefs.GetInt("NEWBEST") && StaticVariables.mMode == eMODE.FreeRoam)
        {
            obj_bestScore.SetActive(true);
            PlayerPrefs.SetInt("NEWBEST", rewards);
            ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore, rewards);
        }

        // The next level unlocks only when the player wins the highest unlocked level. With 4 of
        // 15 unlocked, winning level 4 makes it 5, while replaying level 2 leaves it at 4.
        if (StaticVariables.mMode == eMODE.Levels && StaticVariables.iUnlockLevels < StaticVariables.iTotalLevels && StaticVariables.iCurrentLevel == StaticVariables.iUnlockLevels)
        {
            StaticVariables.iUnlockLevels++;
        }
        ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore, StaticVariables.iTotalCoins);
        // The level part of the reward alone goes to GameConfigs2018 before its mee instance is
        // asked to show its score-double step.
        GameConfigs2018.rewardForThisLevel = levelRewards;
        GameConfigs2018.mee.showPreLCScoreDouble();
    }

    #endregion

    #region LF_HANDLER

    /// <summary>
    /// Pops up the revive panel almost at once and reports the ResumePage ad state with the current
    /// level.
    /// </summary>
    public void ShowRevive()
    {
        iTween.ScaleTo(mg_ReviveObj, iTween.Hash("y", 1, "time", 0.01f, "easetype", iTween.EaseType.spring));
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.ResumePage, StaticVariables.iCurrentLevel);
    }

    public void OnReviveSkip()
    {
        iTween.ScaleTo(mg_ReviveObj, iTween.Hash("y", 0, "time", 0.01f, "easetype", iTween.EaseType.spring));
        // The fail page starts by its string name after 0.1 seconds, so ShowLFPage must keep that
        // name.
        StartCoroutine("ShowLFPage", 0.1f);
    }

    public void OnWatchtoContinue()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ResumeVideoAds, OnResumeVideoSuccess);
    }

    /// <summary>
    /// Continue callback for the resume video. It ignores the returned state, closes the revive
    /// panel and lets InGameCarHandler carry on the run.
    /// </summary>
    void OnResumeVideoSuccess(eBUTTON_CALL_STATE mState)
    {
        iTween.ScaleTo(mg_ReviveObj, iTween.Hash("y", 0, "time", 0.01f, "easetype", iTween.EaseType.spring));
        InGameCarHandler.instance.Call_VideoSuccesEvent();
    }


    /// <summary>
    /// Mirrors ShowLCPage with lower rates and the _LF labels. It lights no stars, keeps no best
    /// score and unlocks no level, and it ends by reporting LevelFailed to the ad layer.
    /// </summary>
    public IEnumerator ShowLFPage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_InGame.SetActive(false);
        Airtime_val.SetActive(false);
        obj_LF.SetActive(true);
        obj_CoinShop.SetActive(true);
        obj_Free500.SetActive(true);
        SetPlusButtonState(false);
        StartCoroutine(obj_LF.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.LevelFailed));
        ChangeAirTimeRewards_LF(0);
        ChangeLevelRewards_LF(0);
        ChangeDestructionRewards_LF(0);
        ChangeRewards_LF(0);

        yield return new WaitForSeconds(0.5f);

        levelRewards = 50;
        if (StaticVariables.mMode == eMODE.Levels)
        {
            // Worked example: level 5 gives 250 + 250 = 500, and level 16 gives 1050, which is
            // capped to 1000. An airtime of 2.345 gives ceil(117.25) = 118, and 12 counter steps
            // give 120.
            levelRewards = 250 + Mathf.CeilToInt(50 * (StaticVariables.iCurrentLevel));
        }
        if (levelRewards > 1000)
        {
            levelRewards = 1000;
        }
        airtimeRewards = Mathf.CeilToInt(i_AirtimeVal * 50);
        destructionRewards = _damageVal * 10;

        rewards = airtimeRewards + levelRewards + destructionRewards;

        StaticVariables.iTotalCoins += rewards;
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", airtimeRewards, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeAirTimeRewards_LF", "onupdatetarget", gameObject));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", levelRewards, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeLevelRewards_LF", "onupdatetarget", gameObject));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", destructionRewards, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeDestructionRewards_LF", "onupdatetarget", gameObject));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", rewards, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeRewards_LF", "onupdatetarget", gameObject));
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelFail);
        }
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelFailed, StaticVariables.iCurrentLevel);
    }
    #endregion

    private void Update()
    {
        // The counter only runs in the GamePlay state, so it stops on every page and while paused.
        if (StaticVariables.mGameState != eGameState.GamePlay)
        {
            return;
        }   
        _fTimerRewardTime += Time.deltaTime;
        // A step happens only after more than a second has built up, and the surplus is dropped on
        // reset. Each step therefore takes a little over one second, by up to one frame.
        if (_fTimerRewardTime > 1.0f)
        {
            _damageVal++;
            _fTimerRewardTime = 0;
        }
    }

    /// <summary>
    /// Sets only the fill of the damage image. This does not change _damageVal, so the bar and the
    /// destruction reward are separate. A missing image is skipped.
    /// </summary>
    public void UpdateDamageVal(float val)
    {
        if (img_DamageVal != null)
        {
            img_DamageVal.fillAmount = val;
        }
    }

    /// <summary>
    /// The count-up targets below are called by name from iTween ValueTo in the win and fail pages.
    /// Each one writes a value into its label as text.
    /// </summary>
    void ChangeRewards(int Val)
    {
        txt_Rewards.text = "" + Val;
    }

    void ChangeAirTimeRewards(int Val)
    {
        txt_AirTimeRewards.text = "" + Val;
    }
    void ChangeLevelRewards(int Val)
    {
        txt_LevelsRewards.text = "" + Val;
    }
    void ChangeDestructionRewards(int Val)
    {
        txt_DestructionRewards.text = "" + Val;
    }
    void ChangeRewards_LF(int Val)
    {
        txt_Rewards_LF.text = "" + Val;
    }
    void ChangeAirTimeRewards_LF(int Val)
    {
        txt_AirTimeRewards_LF.text = "" + Val;
    }
    void ChangeLevelRewards_LF(int Val)
    {
        txt_LevelsRewards_LF.text = "" + Val;
    }
    void ChangeDestructionRewards_LF(int Val)
    {
        txt_DestructionRewards_LF.text = "" + Val;
    }

    void on2XSuccess()
    {
        _2XButton.SetActive(false);
        StaticVariables.iTotalCoins += rewards;
        iTween.ValueTo(gameObject, iTween.Hash("from", rewards, "to", (rewards * 2), "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeRewards", "onupdatetarget", gameObject));
    }


    /// <summary>
    /// comingFrom is set to 1 before the upgrade scene is chosen and LoadingScene is loaded. The
    /// isShowLevelsPage flag is set by the caller.
    /// </summary>
    void OnNextClick()
    {
        StaticVariables.comingFrom = 1;
        StaticVariables.str_SceneToLoad = "San_Upgrade";
        SceneManager.LoadScene("LoadingScene");
    }

    /// <summary>
    /// Only in Levels mode is a new target set, which is the menu with its levels page. In other
    /// modes the loading scene is entered with whatever str_SceneToLoad already holds.
    /// </summary>
    void LoadNextScene()
    {
        if (StaticVariables.mMode == eMODE.Levels)
        {
            StaticVariables.isShowLevelsPage = true;
            StaticVariables.str_SceneToLoad = "San_Menu";
        }
        SceneManager.LoadScene("LoadingScene");
    }

    #region VS_HANDLER
    /// <summary>
    /// Reopens vehicle selection and its car panel after the delay. The plus button is shown again,
    /// because only this page keeps it visible.
    /// </summary>
    IEnumerator ShowVehicleSelectionPage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        SetPlusButtonState(true);
        obj_VS.SetActive(true);
        obj_CC.SetActive(true);
        StartCoroutine(obj_VS.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.VehicleSelection));
    }
    IEnumerator CloseVehicleSelectionPage(float delay = 0.0f)
    {
        // Input is blocked before the wait, so clicks are ignored even while the page is still
        // visible during the delay.
        StaticVariables.mGameState = eGameState.None;
        yield return new WaitForSeconds(delay);
        obj_VS.SetActive(false);
        obj_CC.SetActive(false);
    }
    public void OnTriggerCarEnter(int carNo, GameObject selecVeh)
    {
        // carNo is 1-based; below 1 no car has been reached yet. An owned car becomes the one Play
        // drives; a locked one shows its coin cost, its videos watched, and Share for car 2 only.
        if (carNo < 1)
        {
            return;
        }
        selectedCarNo = carNo;
        obj_SelectedVehicle = selecVeh;
        // strUnlockedVehicles holds one character per car, where '1' means owned. carNo must not
        // exceed its length.
        bool isUnlocked = StaticVariables.strUnlockedVehicles[carNo - 1] == '1';
        obj_Unlocked.SetActive(isUnlocked);
        obj_Locked.SetActive(!isUnlocked);
        if (isUnlocked)
        {
            // Only an owned car becomes the selected car. Walking past locked cars leaves the
            // earlier selection in place.
            StaticVariables.iSelectedCar = carNo - 1;
        }
        else
        {
            txt_BuyVal.text = "" + StaticVariables._BuyCost[carNo - 1];
            // The watched-video count is stored in PlayerPrefs under a 1-based key, so car 3 uses
            // videoSeen_3. It is shown next to the required count.
            txt_VideoVal.text = PlayerPrefs.GetInt("videoSeen_" + carNo) + "/" + StaticVariables._VideoCount[carNo - 1];
            obj_ShareUnlockBtn.SetActive(carNo == 2);
        }
    }

    /// <summary>
    /// Hides both the locked and unlocked panels when the player leaves a car. selectedCarNo and
    /// obj_SelectedVehicle keep their last values.
    /// </summary>
    public void OnTriggerCarExit()
    {
        obj_Locked.SetActive(false);
        obj_Unlocked.SetActive(false);
    }

    void OnPlayClick()
    {
        // Reads the selected car from InGameCarHandler again at Play time, since the player may
        // have changed cars after Awake.
        obj_SelectedVehicle = InGameCarHandler.instance.GetCharSelected();
        StartCoroutine(CloseVehicleSelectionPage());
        obj_CoinShop.SetActive(false);
        obj_Free500.SetActive(false);
        // A car without a door point skips the entry scene and only re-caches the car. A car with
        // one gets the walk-in scene, where camera preset 3 frames the player beside the door.
        if (obj_SelectedVehicle.GetComponent<VehicleController>()._carOpenPos == null)
        {
            GamePlay();
        }
        else
        {
            _Player.SetActive(true);
            _Player.transform.position = obj_SelectedVehicle.GetComponent<VehicleController>()._carOpenPos.position;
            _Player.transform.rotation = obj_SelectedVehicle.GetComponent<VehicleController>()._carOpenPos.rotation;
            _camScript.gameObject.SetActive(true);
            _camScript.UpdateCameraDistanceVal(obj_SelectedVehicle.GetComponent<VehicleController>()._cameraVal[3]._fDistance);
            _camScript.UpdateCameraHeightVal(obj_SelectedVehicle.GetComponent<VehicleController>()._cameraVal[3]._fHeight);
            _camScript.ChangeTarget(obj_SelectedVehicle.transform);
            obj_SelectedVehicle.GetComponent<VehicleController>()._carDOOR.SetActive(true);
            Invoke("PlayOpenDoorAnimation", 0.5f);
        }
    }

    /// <summary>
    /// Timeline: the player's EntryCar trigger fires now. The door swings to 45 degrees local over
    /// seconds 1 to 2 and closes over seconds 3.5 to 4.5. GamePlay runs at 5 seconds, after the
    /// door has shut.
    /// </summary>
    void PlayOpenDoorAnimation()
    {
        _Player.GetComponent<Animator>().SetTrigger("EntryCar");
        iTween.RotateTo(obj_SelectedVehicle.GetComponent<VehicleController>()._carDOOR,
            iTween.Hash("y", 45, "time", 1.0f, "islocal", true, "delay", 1f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(obj_SelectedVehicle.GetComponent<VehicleController>()._carDOOR,
             iTween.Hash("y", 0, "time", 1.0f, "islocal", true, "delay", 3.5f));
        Invoke("GamePlay", 5f);
    }

    /// <summary>
    /// Starts driving. It hides the skip button, sets the GamePlay state so Update's counter runs,
    /// and shows the help panel on level 1. It also hides the walking player, gives control to the
    /// car's controller and switches the camera to driving preset 2 in MoveCamera mode.
    /// </summary>
    public void ShowInGameAfterLevelsShown()
    {
        obj_SkipButton.SetActive(false);
        StaticVariables.mGameState = eGameState.GamePlay;
        ShowInGame();
        if (StaticVariables.iCurrentLevel == 1)
        {
            mg_HelpObj.SetActive(true);
        }
        if (_Player)
        {
            _Player.SetActive(false);
        }
        if (obj_SelectedVehicle != null)
        {
            obj_SelectedVehicle.GetComponent<RCC_CarControllerV3>().enabled = true;
            obj_SelectedVehicle.GetComponent<RCC_CarControllerV3>().canControl = true;
        }
        _camScript.gameObject.SetActive(true);
        _camScript.UpdateCameraDistanceVal(obj_SelectedVehicle.GetComponent<VehicleController>()._cameraVal[2]._fDistance);
        _camScript.UpdateCameraHeightVal(obj_SelectedVehicle.GetComponent<VehicleController>()._cameraVal[2]._fHeight);
        _camScript.ChangeModeOfCamera(CameraSmoothFollow.eCameraMode.MoveCamera);

        _camScript.ChangeTarget(obj_SelectedVehicle.transform);
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.GamePlay, StaticVariables.iCurrentLevel);

        // The door object was only needed for the entry scene, so it is switched off once driving
        // starts.
        if (obj_SelectedVehicle.GetComponent<VehicleController>()._carDOOR != null)
        {
            obj_SelectedVehicle.GetComponent<VehicleController>()._carDOOR.SetActive(false);
        }
    }

    /// <summary>
    /// Only caches the selected car. It changes no state and no UI.
    /// </summary>
    void GamePlay()
    {
        obj_SelectedVehicle = InGameCarHandler.instance.GetCharSelected();
    }

    /// <summary>
    /// Buys the car being viewed when the coin total covers its cost. Worked example: with 1200
    /// coins and a cost of 1000, 200 remain and that car's flag becomes '1'. Otherwise the shop
    /// opens through the CoinShop button path. selectedCarNo must already be 1 or more.
    /// </summary>
    void OnBuyClick()
    {
        if (StaticVariables.iTotalCoins >= StaticVariables._BuyCost[selectedCarNo - 1])
        {
            StaticVariables.iTotalCoins -= StaticVariables._BuyCost[selectedCarNo - 1];
            // The flags are rebuilt character by character, so the result equals the old string
            // with only this car's character changed.
            char[] strArray = StaticVariables.strUnlockedVehicles.ToCharArray();
            strArray[selectedCarNo - 1] = '1';
            StaticVariables.strUnlockedVehicles = "";
            foreach (char ch in strArray)
            {
                StaticVariables.strUnlockedVehicles += ch.ToString();
            }
            ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Selected Vehicle Unlocked..!!");
            Debug.Log(":::" + StaticVariables.strUnlockedVehicles);
            OnTriggerCarEnter(selectedCarNo, obj_SelectedVehicle);
        }
        else
        {
            OnButtonClick("CoinShop");
        }
    }
    /// <summary>
    /// Each finished video adds one to this car's stored count. Worked example: with 3 required and
    /// 2 already seen, the count becomes 3 and the car unlocks. The panel is refreshed in every
    /// case so the counter label updates.
    /// </summary>
    void OnVideoSuccess()
    {
        int videocount = PlayerPrefs.GetInt("videoSeen_" + selectedCarNo)+1;
        PlayerPrefs.SetInt("videoSeen_" + selectedCarNo, videocount);
        if (videocount >= StaticVariables._VideoCount[selectedCarNo - 1])
        {
            char[] strArray = StaticVariables.strUnlockedVehicles.ToCharArray();
            strArray[selectedCarNo - 1] = '1';
            StaticVariables.strUnlockedVehicles = "";
            foreach (char ch in strArray)
            {
                StaticVariables.strUnlockedVehicles += ch.ToString();
            }
            ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Selected Vehicle Unlocked..!!");
        }
        OnTriggerCarEnter(selectedCarNo, obj_SelectedVehicle);
    }

    void OnShareSuccess()
    {
        char[] strArray = StaticVariables.strUnlockedVehicles.ToCharArray();
        // Index 1 is always car 2, the only car whose panel shows the Share button. The refresh
        // below still uses selectedCarNo.
        strArray[1] = '1';
        StaticVariables.strUnlockedVehicles = "";
        foreach (char ch in strArray)
        {
            StaticVariables.strUnlockedVehicles += ch.ToString();
        }
        ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Selected Vehicle Unlocked..!!");
        OnTriggerCarEnter(selectedCarNo, obj_SelectedVehicle);
    }

    void ShowInGame()
    {
        obj_InGame.SetActive(true);
    }
    #endregion

    #region FREECASH_HANDLER
    /// <summary>
    /// The social buttons are checked again before the free-cash page opens, so rewards taken
    /// elsewhere are already hidden.
    /// </summary>
    IEnumerator ShowFreeCashPage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        SetPlusButtonState(false);
        SetSocialButtonVisibility();
        obj_FreeCash.SetActive(true);
        StartCoroutine(obj_FreeCash.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.FreeCash));
    }
    IEnumerator CloseFreeCashPage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_FreeCash.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }
    #endregion


    #region RATE_SHARE_HANDLER
    /// <summary>
    /// Fills the rate popup with text from ExternalInterfaceHandler and passes the Rate state to
    /// its entry animation, which enables the RateNow and RateLater buttons.
    /// </summary>
    IEnumerator ShowRatePage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_Rate.SetActive(true);
        txt_Rate.text = "" + ExternalInterfaceHandler.Instance.getStringForPopUps(eBUTTON_CALL_STATE.Rate);
        StartCoroutine(obj_Rate.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Rate));
    }
    IEnumerator CloseRatePage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Rate.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    /// <summary>
    /// Same pattern as the rate page, with share text and the Share state.
    /// </summary>
    IEnumerator ShowSharePage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_Share.SetActive(true);
        txt_Share.text = "" + ExternalInterfaceHandler.Instance.getStringForPopUps(eBUTTON_CALL_STATE.FBShare);
        StartCoroutine(obj_Share.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Share));
    }
    IEnumerator CloseSharePage(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Share.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }
    #endregion
    #region AIRTIME_METHODS
    /// <summary>
    /// Shows the airtime label and pulses it between normal size and 1.1 times, one way every 0.25
    /// seconds, in a loop until DisableAirTime.
    /// </summary>
    public void EnableAirTime()
    {
        Airtime_val.SetActive(true);
        iTween.ScaleTo(Airtime_val, iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.25f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }
    public void DisableAirTime()
    {
        // The loop stops by destroying the iTween component on the label. The label stays visible
        // at whatever scale it had reached. The win and fail pages hide it later.
        Destroy(Airtime_val.GetComponent<iTween>());
    }
    public void UpdateAirTime(float val)
    {
        // Stores the latest airtime. The last value before the win or fail page is the one that
        // page pays out.
        i_AirtimeVal = val;
    }
    public void UpdateProgressBarOfGas(float val)
    {
        _GasImg.fillAmount = val;
    }

    public void DisableInGameUI()
    {
        obj_InGame.SetActive(false);
    }
    #endregion

    #region CONTROLS
    /// <summary>
    /// Both control methods forward to RCC_MobileButtons, which switches the control scheme.
    /// </summary>
    public void ControlsSet()
    {
        script_RCC_Mobile.ControlsSet();
    }
    public void ChangeControls()
    {
        script_RCC_Mobile.ChangeControls();
    }

    /// <summary>
    /// The button shows the icon of the other scheme: while steering is active it shows the button
    /// sprite, and the other way round. Other control states leave the sprite unchanged.
    /// </summary>
    public void ChangeImage()
    {
        switch (StaticVariables.mControlState)
        {
            case eCONTROLS.Steering:
                mImg_btnControl.sprite = msprite_Button;
                break;
            case eCONTROLS.Button:
                mImg_btnControl.sprite = msprite_Steering;
                break;
        }
    }
    #endregion


    #region TASK_OBJECT
    /// <summary>
    /// Closing the help panel opens the task panel, so on level 1 the task appears after the help.
    /// </summary>
    public void Close_HelpObj()
    {
        mg_HelpObj.SetActive(false);
        mg_TaskObj.SetActive(true);
    }
    public void Close_TaskObj()
    {
        mg_TaskObj.SetActive(false);
    }
    #endregion
}
