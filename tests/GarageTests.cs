/*
 * Drives the garage screen through the host's text commands and checks what it leaves behind: car
 * browsing, buying, sharing, level selection and the offer popups. Each test starts from
 * GameTest's fresh launch and reaches the garage through Garage(). It then alternates lines handed
 * to Host.Run with assertions on scene objects, StaticVariables fields and the captured console
 * output. Coins, unlocked cars and unlocked levels are preset on StaticVariables before Garage()
 * is called.
 */
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
    static UpgradeManager Upgrade { get { return UpgradeManager._instance; } }

    [Fact]
    public void BrowseWalksTheCarsWithCameraTurntableAndButtons()
    {
        Garage();
        Assert.False(Get<UnityEngine.UI.Image>("mg_BtnPrev").enabled);
        Assert.True(Active("mg_BtnPlay"));
        Run("Upgrade OnBtnClick Btn_NextUpgrade", "wait 0.3");
        // The precision argument rounds both values to one decimal before comparing, so any angle
        // from 205.75 to 205.85 passes.
        Assert.Equal(205.8f, Obj("mg_Stage").transform.eulerAngles.y, 1);
        Run("wait 1.5");
        Assert.Equal(1, Upgrade.mi_VehicleID);
        Assert.True(Active("Vehicle2"));
        Assert.False(Active("Vehicle1"));
        // The string match relies on the stub's Vector3.ToString, which drops trailing zeros.
        Assert.Equal("(10, 2, -6)", Obj("UpgradeCam").transform.position.ToString());
        Assert.True(Get<RotateObject>("mg_Stage").enabled);
        // Compared with the 205.8 read before the wait, a value above 206 shows the stage still
        // turning with RotateObject enabled.
        Assert.True(Obj("mg_Stage").transform.eulerAngles.y > 206f);
        Assert.True(Active("mg_BtnFB"));
        Assert.False(Active("mg_BtnBuy"));
        Run("Upgrade OnBtnClick Btn_NextUpgrade", "wait 0.5");
        Assert.True(Active("mg_BtnBuy"));
        Assert.Equal("2000", Text("Text_VehicleCost"));
        // Two presses already reached car 2, so 20 more would give 22; the check that the ID is 19
        // shows it stops at the last car.
        for (int i = 0; i < 20; i++) Run("Upgrade OnBtnClick Btn_NextUpgrade");
        Assert.Equal(19, Upgrade.mi_VehicleID);
        Assert.False(Active("mg_BtnNext"));
        Run("Upgrade OnBtnClick Btn_PrevUpgrade");
        Assert.Equal(18, Upgrade.mi_VehicleID);
        Assert.True(Active("mg_BtnNext"));
    }

    [Fact]
    public void BuyTakesTheCostOrOffersTheStore()
    {
        StaticVariables.iTotalCoins = 2500;
        Garage();
        Run("Upgrade OnBtnClick Btn_NextUpgrade", "Upgrade OnBtnClick Btn_NextUpgrade", "wait 0.5", "Upgrade OnBtnClick Bnt_Buy");
        // Car 2 costs 2000, so 2500 - 2000 = 500 coins remain, and index 2 of the unlock string
        // turns to '1'.
        Assert.Equal(500, StaticVariables.iTotalCoins);
        Assert.Equal('1', StaticVariables.strUnlockedVehicles[2]);
        Assert.True(Active("mg_BtnPlay"));
        Run("Upgrade OnBtnClick Btn_NextUpgrade", "wait 0.5", "Upgrade OnBtnClick Bnt_Buy");
        Assert.Contains("purchase UnlockAllUpgrades: not paid", Output);
        Assert.Equal(500, StaticVariables.iTotalCoins);
        // Only index 0 and the index 2 bought above are set.
        Assert.Equal("10100000000000000000", StaticVariables.strUnlockedVehicles);
    }

    [Fact]
    public void ShareUnlocksVehicleOne()
    {
        Garage();
        Run("Upgrade OnBtnClick Btn_NextUpgrade", "wait 0.5", "Upgrade OnBtnClick Btn_FBShare", "wait 1.2");
        // Sharing from car 1 sets index 1 of the unlock string.
        Assert.Equal("11000000000000000000", StaticVariables.strUnlockedVehicles);
        Assert.True(Active("mg_BtnPlay"));
    }

    [Fact]
    public void PlayStoresTheCarAndOpensLevelSelectionAndBack()
    {
        // Car 1 is preset as unlocked, so Play is allowed on it.
        StaticVariables.strUnlockedVehicles = "11000000000000000000";
        Garage();
        Run("Upgrade OnBtnClick Btn_NextUpgrade", "wait 0.5", "Upgrade OnBtnClick Btn_Play", "wait 1.2");
        Assert.Equal(1, StaticVariables.iSelectedCar);
        Assert.Equal(1f, Obj("mg_Levelselect").transform.localScale.x);
        Assert.Equal(0f, Obj("mg_Upgrade").transform.localScale.x);
        Assert.Equal(AdsPageType.upgradeOrLevelSelection, Btm_AdmobManager.needAutoInterstitial);
        Assert.Contains("page ad Upgrades", Output);
        Run("Upgrade OnBtnClick Btn_LSBack", "wait 0.5");
        Assert.Equal(1f, Obj("mg_Upgrade").transform.localScale.x);
        Assert.Equal(0f, Obj("mg_Levelselect").transform.localScale.x);
        Run("Upgrade OnBtnClick Btn_Store", "wait 0.5");
        Assert.Equal(1f, Obj("mg_Store").transform.localScale.x);
        Run("Upgrade OnBtnClick Btn_UpBack", "wait 1.5");
        Assert.NotNull(Obj("Menu"));
    }

    [Fact]
    public void LevelSelectionOpensOnlyUnlockedLevels()
    {
        StaticVariables.iUnlockLevels = 2;
        Garage();
        Assert.False(Active("Lock2"));
        Assert.True(Active("Lock3"));
        Run("Levels OnLevelClick 3", "wait 1.5");
        // Obj goes through Loop.Find, which also returns an inactive object, so this checks only
        // that an object named Upgrade still exists.
        Assert.NotNull(Obj("Upgrade"));
        // With Paid set, the unlock-all-levels purchase goes through, so even Lock15 is hidden.
        NativePlatform.Paid = true;
        Run("Upgrade OnBtnClick Btn_UnlockAllLevels");
        Assert.False(Active("Lock15"));
        Run("Levels OnLevelClick 3", "wait 1.5");
        Assert.Equal(3, StaticVariables.iCurrentLevel);
        Assert.True(Active("Level3"));
    }

    [Fact]
    public void OffersComeEveryThirdGarageAndFourthLevelsVisit()
    {
        Garage();
        Run("Upgrade OnBtnClick Btn_Play", "wait 0.2", "Upgrade OnBtnClick Btn_LSBack", "wait 0.2");
        Assert.False(Active("mg_UAVehicles"));
        Run("Upgrade OnBtnClick Btn_Play", "wait 0.2", "Upgrade OnBtnClick Btn_LSBack", "wait 0.2");
        Assert.True(Active("mg_UAVehicles"));
        Assert.False(Active("mg_UALevels"));
        Run("Upgrade OnBtnClick Btn_Play", "wait 0.2");
        Assert.False(Active("mg_UALevels"));
        Run("Upgrade OnBtnClick Btn_Play", "wait 0.2");
        Assert.True(Active("mg_UALevels"));
        // Split gives one piece more than the count of "page ad" in the output; only differences
        // between counts are compared, so the extra one cancels.
        int ads = Output.Split("page ad").Length;
        Run("Upgrade OnBtnClick Btn_CloseUnlockVehicles");
        Assert.False(Active("mg_UAVehicles"));
        Assert.Equal(ads, Output.Split("page ad").Length);
        // The first close hid the vehicle offer without an ad; this second press, with the levels
        // offer still shown, prints one more page ad.
        Run("Upgrade OnBtnClick Btn_CloseUnlockVehicles");
        Assert.Equal(ads + 1, Output.Split("page ad").Length);
    }

    [Fact]
    public void OnceOnlyOffersAtThreeAndFourUnlockedLevels()
    {
        StaticVariables.iUnlockLevels = 3;
        Garage();
        Run("Upgrade OnBtnClick Btn_UpBack", "wait 1.5", "Menu OnBtnClick Btn_Play", "wait 1.5");
        // Going back to the menu and into the garage again still leaves a single UnlockAllUpgrades
        // offer at three unlocked levels.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "purchase UnlockAllUpgrades"));
        StaticVariables.iUnlockLevels = 4;
        Run("Upgrade OnBtnClick Btn_Play", "Upgrade OnBtnClick Btn_Play");
        // With four unlocked levels, two Play presses bring a single UnlockAllLevels offer.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "purchase UnlockAllLevels"));
    }
}
