/*
 * Global state shared by the game's scripts. Plain static fields hold runtime values such as game
 * state, mode and device tier, and they reset when the app restarts. The properties read and write
 * PlayerPrefs directly, so coins, attempts, unlocks, selections and the sound flag persist. Every
 * get queries PlayerPrefs, and a key never saved returns the default given in its getter.
 */
using UnityEngine;

public static class StaticVariables
{
    public static eGameState mGameState = eGameState.None;
    public static eCONTROLS mControlState = eCONTROLS.None;
    public static eMODE mMode = eMODE.Levels;
    
    public static bool isTutorialMode = false;
    public static bool IsShowCameraInStart = true;

    public static string str_InstructionPage = "Ins_Game";
    public static string str_SceneToLoad = "MenuScene";
    public static string str_LoadedSceneToLoad = "MenuScene";


    private static string str_TotalCoins = "_TotalCoins";
    private static string str_UnlockedLevels = "_UnlockedLevel";
    private static string str_SelectedLevel = "SC_CurrentSelectedLevel";
    /// <summary>
    /// Each get and set is a separate PlayerPrefs call, so iTotalCoins += 50 reads 200 and then
    /// saves 250.
    /// </summary>
    public static int iTotalCoins
    {
        set
        {
            PlayerPrefs.SetInt(str_TotalCoins, value);
        }
        get
        {
            return (PlayerPrefs.GetInt(str_TotalCoins, 0));
        }
    }

    public static int iTotalAttempt
    {
        set
        {
            PlayerPrefs.SetInt("Attempts", value);
        }
        get
        {
            return (PlayerPrefs.GetInt("Attempts", 0));
        }
    }

    public static int iTotalLevels = 15;
    public static int iTotalVehicles = 20;

    /// <summary>
    /// Defaults to 1 when nothing has been saved.
    /// </summary>
    public static int iUnlockLevels
    {
        set
        {
            PlayerPrefs.SetInt(str_UnlockedLevels, value);
        }
        get
        {
            return (PlayerPrefs.GetInt(str_UnlockedLevels, 1));
        }
    }


    public static string strUnlockedVehicles
    {
        set
        {
            PlayerPrefs.SetString("strUnlockedVehicles", value);
        }
        get
        {
            // The default has 20 characters, a '1' followed by nineteen '0's, which matches
            // iTotalVehicles and the length of strUnlockedVehiclesRef.
            return (PlayerPrefs.GetString("strUnlockedVehicles", "10000000000000000000"));
        }
    }

    public static string strUnlockedVehiclesRef = "11111111111111111111";
    
    public static int iCurrentLevel
    {
        set
        {
            PlayerPrefs.SetInt(str_SelectedLevel, value);
        }
        get
        {
            return (PlayerPrefs.GetInt(str_SelectedLevel, 1));
        }
    }

    private static string str_SoundStatus = "SC_Sound";
    /// <summary>
    /// Defaults to 1, and SoundsHandler uses it directly as a 0 or 1 volume and toggles between
    /// those two values.
    /// </summary>
    public static int iSoundStatus
    {
        set
        {
            PlayerPrefs.SetInt(str_SoundStatus, value);
        }
        get
        {
            return (PlayerPrefs.GetInt(str_SoundStatus, 1));
        }
    }
    public static string sv_iprefControls = "sv_iprefControls";
    public static eDEVICEQUALITY mDeviceQuality = eDEVICEQUALITY.Low;

    /// <summary>
    /// SelectedVehicle, declared below, is the key, and static initializers run before any member
    /// is used, so the order of declaration does not matter.
    /// </summary>
    public static int iSelectedCar
    {
        set
        {
            PlayerPrefs.SetInt(SelectedVehicle, value);
        }
        get
        {
            return (PlayerPrefs.GetInt(SelectedVehicle, 0));
        }
    }
    public static string SelectedVehicle = "SelectedVehicleA";


    public static bool isShowLevelsPage = false;

    public static int sv_icurrentCar = 0;

    /// <summary>
    /// ShopHandler shows these amounts for coin packs 1 to 6.
    /// </summary>
    public static int _WatchVideoShop = 1000;
    public static int _ShopCoin1 = 3500;
    public static int _ShopCoin2 = 8500;
    public static int _ShopCoin3 = 18000;
    public static int _ShopCoin4 = 35500;
    public static int _ShopCoin5 = 65500;

    /// <summary>
    /// Both arrays have 10 entries, and entry 0 is 0 in each.
    /// </summary>
    public static int[] _BuyCost = new int[] {0, 1000, 2500,4500,7500, 9500, 12500, 15500, 18500, 22500  };
    public static int[] _VideoCount = new int[] { 0, 2, 2, 2, 2, 2, 2, 2, 2, 2 };

    public static int mi_UIPageEnableID = 0;
    public static int comingFrom = 0;

}
