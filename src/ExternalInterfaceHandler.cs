/*
 * Routes the game's store, video, link, sign-in, score and ad requests to NativePlatform and
 * Btm_AdmobManager, naming each eBUTTON_CALL_STATE by its member name. OnExternalCallFromGame
 * picks the service from the state; only on success does it grant coins, then store a
 * Status_<state> flag in PlayerPrefs, then call back. getSocialButtonStatus reads those flags
 * back, and OnAdsRelatedCalls checks the NoAds flag.
 */
using UnityEngine;

/// <summary>
/// The game's bridge to the phone: purchases, videos, links and shares, sign-in and ads. Kept
/// across scenes. Statuses that must be remembered live in PlayerPrefs.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; a later copy's Awake replaces it.
    /// </summary>
    public static ExternalInterfaceHandler Instance;

    public delegate void ExternalInterfaceCallBack(eBUTTON_CALL_STATE mState);

    /// <summary>
    /// Paid for a coin video, the gift box or a social task's first completion.
    /// </summary>
    const int FreeCoins = 500;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Purchases call back only when paid, videos when watched, links and shares when done.
    /// </summary>
    public void OnExternalCallFromGame(eBUTTON_CALL_STATE mState, ExternalInterfaceCallBack callBack = null)
    {
        bool done;
        // The nine purchase states go to the store and the five video states to rewarded video;
        // every other state is opened as a link named after it.
        switch (mState)
        {
            case eBUTTON_CALL_STATE.NoAds:
            case eBUTTON_CALL_STATE.UnlockAllLevels:
            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
            case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
            case eBUTTON_CALL_STATE.CoinPack1:
            case eBUTTON_CALL_STATE.CoinPack2:
            case eBUTTON_CALL_STATE.CoinPack3:
            case eBUTTON_CALL_STATE.CoinPack4:
            case eBUTTON_CALL_STATE.CoinPack5:
                done = NativePlatform.Purchase(mState.ToString());
                break;
            case eBUTTON_CALL_STATE.CoinVideoAds:
            case eBUTTON_CALL_STATE.ShopVideoAds:
            case eBUTTON_CALL_STATE.RewardVideoAds:
            case eBUTTON_CALL_STATE.CharacterUnlockVideoAds:
            case eBUTTON_CALL_STATE.ResumeVideoAds:
                done = Btm_AdmobManager.ShowRewardedVideo(mState.ToString());
                break;
            default:
                done = NativePlatform.Open(mState.ToString());
                break;
        }
        // A failed call grants nothing, stores no flag and skips the callback.
        if (!done)
        {
            return;
        }

        // Social tasks are the FreeCash_ states other than FreeCash_GiftBox.
        bool socialTask = mState.ToString().StartsWith("FreeCash_") && mState != eBUTTON_CALL_STATE.FreeCash_GiftBox;
        // This check runs before the flag is stored below, so a social task pays 500 once: the
        // first completion reads 0 and pays, then stores 1, and a repeat pays nothing. Coin videos
        // and the gift box pay every time.
        if (mState == eBUTTON_CALL_STATE.CoinVideoAds || mState == eBUTTON_CALL_STATE.FreeCash_GiftBox || (socialTask && !getSocialButtonStatus(mState)))
        {
            StaticVariables.iTotalCoins += FreeCoins;
            ShowToastMsg("Congratulations !," + FreeCoins + " Coins Added Successfully..!!");
        }
        // Coin packs, unlocks and videos leave no flag.
        if (mState == eBUTTON_CALL_STATE.NoAds || mState == eBUTTON_CALL_STATE.Rate || socialTask)
        {
            PlayerPrefs.SetInt("Status_" + mState, 1);
        }
        if (callBack != null)
        {
            callBack(mState);
        }
    }

    public bool getSocialButtonStatus(eBUTTON_CALL_STATE mState)
    {
        // Sign-in is read live from the platform; other states read their stored flag, where a
        // missing key gives 0, so false.
        if (mState == eBUTTON_CALL_STATE.SignIn)
        {
            return NativePlatform.SignedIn;
        }
        return PlayerPrefs.GetInt("Status_" + mState) == 1;
    }

    public void OnPGSRelatedCalls(eBUTTON_CALL_STATE mState, int value)
    {
        switch (mState)
        {
            case eBUTTON_CALL_STATE.SignIn:
                // Each call toggles: signed in goes out, signed out goes in.
                NativePlatform.SignIn(!NativePlatform.SignedIn);
                // The menu hears of the change only while a MenuHandler instance is set; states
                // without a case here do nothing.
                if (MenuHandler._instance)
                {
                    if (NativePlatform.SignedIn)
                        MenuHandler._instance.OnSignedInResponse();
                    else
                        MenuHandler._instance.OnSignedOutResponse();
                }
                break;
            case eBUTTON_CALL_STATE.ShowLeaderboard:
            case eBUTTON_CALL_STATE.ShowAchievement:
                NativePlatform.Show(mState.ToString());
                break;
            case eBUTTON_CALL_STATE.SubmitScore:
                NativePlatform.SubmitScore(value);
                break;
        }
    }

    /// <summary>
    /// Once NoAds is bought, no page shows an ad.
    /// </summary>
    public void OnAdsRelatedCalls(eADS_STATE mState, int level)
    {
        if (getSocialButtonStatus(eBUTTON_CALL_STATE.NoAds))
        {
            return;
        }
        Btm_AdmobManager.ShowPageAd(mState.ToString(), level);
    }

    public string getStringForBuyButtons(int index)
    {
        return NativePlatform.GetPrice(index);
    }

    public string getStringForPopUps(eBUTTON_CALL_STATE mState)
    {
        return NativePlatform.PopUpText(mState.ToString());
    }

    public void ShowToastMsg(string msg)
    {
        NativePlatform.Toast(msg);
    }
}
