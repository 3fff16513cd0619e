// Plain stand-in for the ad SDK's manager (not the SDK's code): it prints the ads it is asked
// for, and a rewarded video reports that it was watched.
using UnityEngine;

public static class Btm_AdmobManager
{
    public static AdsPageType needAutoInterstitial = AdsPageType.none;

    public static void ShowPageAd(string page, int level)
    {
        Debug.Log("[Ads] page ad " + page + " (level " + level + ", interstitial " + needAutoInterstitial + ")");
    }

    public static bool ShowRewardedVideo(string reason)
    {
        Debug.Log("[Ads] rewarded video " + reason + " watched");
        return true;
    }
}
