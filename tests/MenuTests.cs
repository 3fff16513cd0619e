/*
 * Checks the main menu scene: coin and price labels, page switching, sound, platform calls,
 * loading into the garage and purchases. The facts send button handler commands through Run and
 * read objects, StaticVariables and the Output log. Most facts call Menu first, while the sound
 * fact waits five seconds instead. NativePlatform.Paid is switched on partway through the purchase
 * fact, so the clicks before it show the unpaid case.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensWithCoinsPricesStatusMusicAndAd()
    {
        StaticVariables.iTotalCoins = 1234;
        Menu();
        Assert.Equal("1234", Text("Text_TotalCoins"));
        Assert.Equal("$1.99", Text("InappText2"));
        Assert.True(Active("Btn_Rate"));
        Assert.True(Active("spr_SignIn"));
        Assert.False(Active("spr_SignOut"));
        Assert.Contains("plays MenuMusic", Output);
        Assert.Contains("page ad Menu", Output);
        Assert.False(Active("seventyfiveDiscount_Btn"));
        // seventyfiveDiscount_Btn is hidden on first open and appears after a visit to Upgrade and
        // a return.
        Run("Menu OnBtnClick Btn_Play", "wait 1.5", "Upgrade OnBtnClick Btn_UpBack", "wait 1.5");
        Assert.True(Active("seventyfiveDiscount_Btn"));
    }

    [Fact]
    public void PageButtonsShowOnePage()
    {
        Menu();
        Run("Menu OnBtnClick Btn_Settings", "wait 0.5");
        // Visibility is read from the x scale: a shown page is 1 and a hidden page is 0.
        Assert.Equal(new[] { 0f, 1f, 0f }, Scales("MainPage", "SettingsPage", "StorePage"));
        Run("Menu OnBtnClick Btn_Store", "wait 0.5");
        Assert.Equal(new[] { 0f, 0f, 1f }, Scales("MainPage", "SettingsPage", "StorePage"));
        Run("Menu OnBtnClick Btn_SetBack", "wait 0.5");
        Assert.Equal(new[] { 1f, 0f, 0f }, Scales("MainPage", "SettingsPage", "StorePage"));
    }

    /// <summary>
    /// Returns the x scale of each named object, in the order given.
    /// </summary>
    static float[] Scales(params string[] names)
    {
        return System.Array.ConvertAll(names, n => Obj(n).transform.localScale.x);
    }

    [Fact]
    public void SoundButtonMutesAndUnmutes()
    {
        // Sound status 0 mutes the listener and both sources, and status 1 restores the listener
        // volume.
        Run("wait 5", "Menu OnBtnClick Btn_Sound", "wait 0.2");
        Assert.Equal(0, StaticVariables.iSoundStatus);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0f, Get<AudioSource>("_BGSoundsource").volume);
        Assert.Equal(0f, Get<AudioSource>("_EffectsSoundssource").volume);
        Assert.True(Active("Text_SoundOff"));
        Assert.False(Active("Text_SoundOn"));
        Run("Menu OnBtnClick Btn_Sound", "wait 0.2");
        Assert.Equal(1, StaticVariables.iSoundStatus);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(Active("Text_SoundOn"));
        Assert.Contains("plays _ButtonSound", Output);
    }

    [Fact]
    public void OutsideCallsReachThePlatform()
    {
        Menu();
        Run("Menu OnBtnClick Btn_MG", "Menu OnBtnClick Btn_LB", "Menu OnBtnClick Btn_Ach", "Menu OnBtnClick Btn_Promo");
        Assert.Contains("opens MoreGames", Output);
        Assert.Contains("shows ShowLeaderboard", Output);
        Assert.Contains("shows ShowAchievement", Output);
        Assert.Contains("opens PromoCode", Output);
        // Rating hides its button after the wait, and each sign-in click swaps the two sprites.
        Run("Menu OnBtnClick Btn_Rate", "wait 2");
        Assert.False(Active("Btn_Rate"));
        Run("Menu OnBtnClick Btn_SignIn");
        Assert.True(Active("spr_SignOut"));
        Assert.False(Active("spr_SignIn"));
        Run("Menu OnBtnClick Btn_SignIn");
        Assert.True(Active("spr_SignIn"));
        // Together the two buttons add up to 1000 coins.
        Run("Menu OnBtnClick Btn_FreeCash", "Menu OnBtnClick Btn_FreeGift");
        Assert.Equal(1000, StaticVariables.iTotalCoins);
    }

    [Fact]
    public void PlayGoesThroughLoadingToTheGarage()
    {
        Menu();
        Run("Menu OnBtnClick Btn_Play", "wait 0.1");
        // Loading exists briefly before Upgrade replaces Menu.
        Assert.NotNull(Obj("Loading"));
        Run("wait 1.5");
        Assert.NotNull(Obj("Upgrade"));
        Assert.Null(Obj("Menu"));
    }

    [Fact]
    public void PurchasesUnlockOnlyWhenPaid()
    {
        Menu();
        // Unpaid, neither purchase changes the unlocked levels or hides its panel.
        Run("Purchase OnBtnClick Btn_UnlockAll", "Purchase OnBtnClick Btn_NoAds");
        Assert.Equal(1, StaticVariables.iUnlockLevels);
        Assert.True(Active("mg_UnlockAll"));
        Assert.True(Active("mg_NoAds"));
        NativePlatform.Paid = true;
        // Unlocking all upgrades copies the reference vehicle string, and mg_UnlockAll stays shown
        // until levels are bought as well.
        Run("Purchase OnBtnClick Btn_UnlockAllUpgrades");
        Assert.Equal(StaticVariables.strUnlockedVehiclesRef, StaticVariables.strUnlockedVehicles);
        Assert.False(Active("mg_UnlockAllUpgrades"));
        Assert.True(Active("mg_UnlockAll"));
        Run("Purchase OnBtnClick Btn_UnlockAllLevels", "Purchase OnBtnClick Btn_NoAds");
        Assert.Equal(15, StaticVariables.iUnlockLevels);
        Assert.False(Active("mg_UnlockAllLevels"));
        Assert.False(Active("mg_UnlockAll"));
        Assert.False(Active("mg_NoAds"));
        Assert.Contains("All Levels Unlocked", NativePlatform.LastToast);
    }

    [Fact]
    public void LabelsShowPacksPricesCountAndCoins()
    {
        Menu();
        Assert.Equal("1000", Text("txt_CoinPack1_Coin"));
        Assert.Equal("65500", Text("txt_CoinPack6_Coin"));
        Assert.Equal("$0.99", Text("txt_NoAds_Buy"));
        Assert.Equal("$3.99", Text("txt_LevelsVehicles_Buy"));
        // _CountText shows 12, and the free cash page coin label shows 500.
        Assert.Equal("12", Text("_CountText"));
        Run("Menu OnBtnClick Btn_FreeCash", "wait 0.1");
        Assert.Equal("500", Text("_CoinText"));
    }
}
