/*
 * Fills the shop's labels whenever the object is enabled. Six coin-pack labels get fixed amounts
 * from StaticVariables. Four purchase labels get strings from ExternalInterfaceHandler.Instance
 * for the AllLevels, All, AllVehicles and NoAds IDs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHandler : MonoBehaviour {

    public Text txt_CoinPack1_Coin;
    public Text txt_CoinPack2_Coin;
    public Text txt_CoinPack3_Coin;
    public Text txt_CoinPack4_Coin;
    public Text txt_CoinPack5_Coin;
    public Text txt_CoinPack6_Coin;

    public Text txt_CoinPack1_Buy;
    public Text txt_CoinPack2_Buy;
    public Text txt_CoinPack3_Buy;
    public Text txt_CoinPack4_Buy;
    public Text txt_CoinPack5_Buy;

    public Text txt_Levels_Buy;
    public Text txt_Vehicles_Buy;
    public Text txt_LevelsVehicles_Buy;
    public Text txt_NoAds_Buy;

    // Use this for initialization
    void OnEnable () {
        // Running from OnEnable instead of Start re-reads every value each time the shop is shown
        // again.
        SetData();
    }

    void SetData()
    {
        // Each label is optional, and an unassigned field fails Unity's null check and is skipped,
        // so a layout may leave any label out.
        if (txt_CoinPack1_Coin)
        {
            // Pack 1 shows _WatchVideoShop, and packs 2 to 6 show _ShopCoin1 to _ShopCoin5,
            // shifted by one. For example, pack 2 shows 3500 and pack 6 shows 65500.
            txt_CoinPack1_Coin.text = "" + StaticVariables._WatchVideoShop;
        }
        if (txt_CoinPack2_Coin)
        {
            txt_CoinPack2_Coin.text = "" + StaticVariables._ShopCoin1;
        }
        if (txt_CoinPack3_Coin)
        {
            txt_CoinPack3_Coin.text = "" + StaticVariables._ShopCoin2;
        }
        if (txt_CoinPack4_Coin)
        {
            txt_CoinPack4_Coin.text = "" + StaticVariables._ShopCoin3;
        }
        if (txt_CoinPack5_Coin)
        {
            txt_CoinPack5_Coin.text = "" + StaticVariables._ShopCoin4;
        }
        if (txt_CoinPack6_Coin)
        {
            txt_CoinPack6_Coin.text = "" + StaticVariables._ShopCoin5;
        }

        if (txt_Levels_Buy)
        {
            // The enum is cast to int for the numeric ID, and prefixing "" turns the result into a
            // string for the label.
            txt_Levels_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons((int)eInAppID.AllLevels);
        }

        if (txt_LevelsVehicles_Buy)
        {
            txt_LevelsVehicles_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons((int)eInAppID.All);
        }

        if (txt_Vehicles_Buy)
        {
            txt_Vehicles_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons((int)eInAppID.AllVehicles);
        }

        if (txt_NoAds_Buy)
        {
            txt_NoAds_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons((int)eInAppID.NoAds);
        }

    }
}
