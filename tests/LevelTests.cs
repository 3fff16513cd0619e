/*
 * Runs the level scene end to end. Each fact loads a level with Level or Drive. It then sends
 * scripted command strings through Run, such as enter, hit, wait and handler calls, and checks
 * scene objects, UI labels, StaticVariables and the captured Output log. Some facts set
 * StaticVariables, PlayerPrefs or NativePlatform.Paid before or between steps, because the game
 * reads them at start-up or at the moment of purchase. Simulated time only moves on wait steps, so
 * the waits decide which animations, tweens and page changes have finished before an assertion.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Looked up by name on every access instead of being cached, so each read returns whatever Get
    /// finds at that moment, including after the level has been left and started again.
    /// </summary>
    static RCC_CarControllerV3 Car1 { get { return Get<RCC_CarControllerV3>("Car1"); } }
    static CameraSmoothFollow Camera { get { return Get<CameraSmoothFollow>("GameCamera"); } }

    [Fact]
    public void ReachingACarShowsItLockedWithCostVideosAndShareOrOwned()
    {
        Level(1);
        // Each enter step shows a different car's panel. Car3 shows the locked state with a 2500
        // price and 0 of 2 videos, while the share button appears only for Car2.
        Run("enter Car3 MyChar");
        Assert.True(Active("obj_Locked"));
        Assert.False(Active("obj_Unlocked"));
        Assert.Equal("2500", Text("txt_BuyVal"));
        Assert.Equal("0/2", Text("txt_VideoVal"));
        Assert.False(Active("obj_ShareUnlockBtn"));
        Run("enter Car2 MyChar");
        Assert.True(Active("obj_ShareUnlockBtn"));
        Run("enter Car1 MyChar");
        Assert.True(Active("obj_Unlocked"));
        Assert.False(Active("obj_Locked"));
        // The selected index is zero-based: Car1 is 0, and Car2 is 1, as the vehicle selection
        // fact checks.
        Assert.Equal(0, StaticVariables.iSelectedCar);
    }

    [Fact]
    public void WinAndFailPagesCountTheirAirtimeReward()
    {
        Drive();
        // The first jump ends on a ground hit, then the level is retried from the pause menu,
        // which shows the fail page with an airtime reward of 50.
        Run("enter Car1 JumpEntryCamera", "wait 1", "hit Car1 Ground", "InGameUI OnButtonClick Pause", "wait 0.1", "InGameUI OnButtonClick Retry", "wait 3");
        Assert.Equal("50", Text("txt_AirTimeRewards_LF"));
        // The menu, Pick and GetIn give a second run that finishes after its jump; the win page
        // has its own label, txt_AirTimeRewards, separate from the fail-page one.
        Run("InGameUI OnButtonClick Menu", "wait 1.5");
        Pick(1);
        GetIn();
        Run("enter Car1 JumpEntryCamera", "wait 1", "hit Car1 Ground", "enter Car1 FinishLine Finish", "wait 4");
        Assert.Equal("100", Text("txt_AirTimeRewards"));
    }

    [Fact]
    public void LevelFailedReviveSkipAndVideo()
    {
        Drive();
        // SavePointA is passed before the fail trigger so that it becomes the revive target
        // checked below.
        Run("enter Car1 SavePointA", "enter Car1 LevelFail", "wait 1");
        Assert.True(Active("Fire"));
        Assert.Equal(1f, Obj("mg_ReviveObj").transform.localScale.y);
        Assert.Contains("page ad ResumePage", Output);
        // The car is moved far away first, so matching the save point afterwards proves the revive
        // moved it. Positions are compared as formatted strings, so tiny float differences cannot
        // fail the check.
        Obj("Car1").transform.position = new Vector3(0, -40, 90);
        Run("InGameUI OnWatchtoContinue", "wait 0.1");
        Assert.Equal(Obj("SavePointA").transform.position.ToString(), Obj("Car1").transform.position.ToString());
        Assert.False(Active("Fire"));
        Assert.Equal(eGameState.GamePlay, StaticVariables.mGameState);
        Assert.Contains("plays _LF_RESUMESound", Output);
        // A second fail, from the Helicopter, is skipped instead of revived, which must end in
        // LevelFailed with the fail page shown.
        Run("hit Car1 Helicopter", "wait 1", "InGameUI OnReviveSkip", "wait 3");
        Assert.Equal(eGameState.LevelFailed, StaticVariables.mGameState);
        Assert.True(Active("obj_LF"));
        // The coin total must equal the fail page reward, so the credit on skip is the whole total
        // at this point. Level 1 pays 300 on failing, against 1100 on winning.
        Assert.Equal(int.Parse(Text("txt_Rewards_LF")), StaticVariables.iTotalCoins);
        Assert.Equal("300", Text("txt_LevelsRewards_LF"));
    }

    [Fact]
    public void LevelStartsWithItsLevelTextureQualityControlsAndMusic()
    {
        // These are set before Level loads so start-up reads them: level 2 unlocked, steering
        // saved as the control scheme, and 2048 graphics memory, which is expected to give quality
        // level 5.
        StaticVariables.iUnlockLevels = 2;
        PlayerPrefs.SetInt(StaticVariables.sv_iprefControls, (int)eCONTROLS.Steering);
        SystemInfo.graphicsMemorySize = 2048;
        Level(2);
        Assert.Equal(eGameState.VehicleSelection, StaticVariables.mGameState);
        Assert.True(Active("Level2"));
        Assert.False(Active("Level1"));
        // Only the prefix is checked, so any texture whose name begins with Texture passes.
        Assert.StartsWith("Texture", Get<InGameUIHandler>("InGameUI")._mat.mainTexture.name);
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal(eCONTROLS.Steering, StaticVariables.mControlState);
        Assert.True(Active("steeringWheel"));
        Assert.False(Active("buttons"));
        // The control button shows the other scheme: msprite_Button while steering is active, and
        // msprite_Steering once buttons are active.
        Assert.Equal("msprite_Button", Get<UnityEngine.UI.Image>("mImg_btnControl").sprite.name);
        Assert.Contains("plays GamePlayMusic", Output);
    }

    [Fact]
    public void VehicleSelectionUnlocksByCoinsVideosAndShareThenDrives()
    {
        // 3000 coins makes the 2500 Buy of Car3 affordable and leaves 3000 - 2500 = 500.
        StaticVariables.iTotalCoins = 3000;
        Level(1);
        Run("enter Car3 MyChar", "InGameUI OnButtonClick Buy");
        Assert.Equal(500, StaticVariables.iTotalCoins);
        Assert.True(Active("obj_Unlocked"));
        // Car5 needs two videos: one click shows 1/2, and the next click in the following Run
        // completes it.
        Run("enter Car5 MyChar", "InGameUI OnButtonClick VideoUnlock");
        Assert.Equal("1/2", Text("txt_VideoVal"));
        Run("InGameUI OnButtonClick VideoUnlock", "enter Car2 MyChar", "InGameUI OnButtonClick ShareUnlock");
        // One character per vehicle, in order. Car1 (owned), Car2 (share), Car3 (bought) and Car5
        // (two videos) set positions 1, 2, 3 and 5 to 1, while Car4 stays 0.
        Assert.Equal("11101000000000000000", StaticVariables.strUnlockedVehicles);
        Assert.Equal(1, StaticVariables.iSelectedCar);
        // With only 500 coins left, Buy on Car4 leads to the Shop state rather than an unlock.
        Run("enter Car4 MyChar", "InGameUI OnButtonClick Buy", "wait 1");
        Assert.Equal(eGameState.Shop, StaticVariables.mGameState);
        Run("InGameUI OnButtonClick Back", "wait 1", "enter Car3 MyChar", "InGameUI OnButtonClick Play", "wait 3.2");
        Assert.True(Active("Door"));
        // The door should swing to about 45 degrees; the precision argument rounds both values to
        // one decimal place before comparing.
        Assert.Equal(45f, Obj("Car3").GetComponent<VehicleController>()._carDOOR.transform.eulerAngles.y, 1);
        // ShowInGameAfterLevelsShown is called directly to finish the hand-over, after which Car3
        // is controllable and the camera follows it.
        Run("wait 3", "InGameUI ShowInGameAfterLevelsShown");
        Assert.Equal(eGameState.GamePlay, StaticVariables.mGameState);
        Assert.True(Active("mg_HelpObj"));
        Assert.True(Get<RCC_CarControllerV3>("Car3").canControl);
        Assert.Equal("Car3", Camera.target.name);
    }

    [Fact]
    public void CoinShopAndFreeCashPages()
    {
        Level(1);
        // Buy1 before NativePlatform.Paid is set leaves the coins at 0, so a purchase credits
        // coins only when the platform reports payment.
        Run("InGameUI OnButtonClick CoinShop", "wait 1", "InGameUI OnButtonClick Buy1");
        Assert.Equal(0, StaticVariables.iTotalCoins);
        NativePlatform.Paid = true;
        Run("InGameUI OnButtonClick Buy5", "InGameUI OnButtonClick FreeVideo");
        // Buy5 credits 65500 and FreeVideo 1000, for 66500.
        Assert.Equal(65500 + 1000, StaticVariables.iTotalCoins);
        Run("InGameUI OnButtonClick Back", "wait 1", "InGameUI OnButtonClick FreeCash", "wait 1");
        Assert.Equal(eGameState.FreeCash, StaticVariables.mGameState);
        // The YouTube reward is clicked twice, 1.1 seconds apart. The button hides and only 500 is
        // added in all: 66500 + 500 = 67000.
        Run("InGameUI OnButtonClick FreeCashYoutube", "wait 1.1", "InGameUI OnButtonClick FreeCashYoutube");
        Assert.False(Active("btn_FC_YOUTUBE"));
        Assert.Equal(67000, StaticVariables.iTotalCoins);
        Run("InGameUI OnButtonClick Back", "wait 1");
        Assert.Equal(eGameState.VehicleSelection, StaticVariables.mGameState);
        Assert.False(Active("obj_FreeCash"));
    }

    [Fact]
    public void DrivingTriggersRetuneCarAndCamera()
    {
        Drive();
        // Each trigger sets the car or camera values it is checked for, and later triggers
        // overwrite earlier ones; maxspeed goes 250, then 500, then 400.
        Run("enter Car1 RampEntryCamera");
        Assert.Equal(250, Car1.maxspeed);
        Assert.Equal(7f, Camera.distance);
        Assert.Equal(4f, Camera.height);
        Run("enter Car1 RampExitCamera");
        Assert.Equal(6000, Car1.engineTorque);
        Run("enter Car1 CircelEntry");
        Assert.Equal(CameraSmoothFollow.eCameraMode.RotationCamera, Camera.mCameraMode);
        Assert.Equal(500, Car1.maxspeed);
        // Several triggers run in one step; the wait gives the helicopter time to move and the
        // save point time to register.
        Run("enter Car1 CircelExit", "enter Car1 CameraGoAway_Speed_Max_400", "enter Car1 Boosters_on", "enter Car1 HeliTrigger", "enter Car1 SavePoint7", "wait 1");
        Assert.Equal(CameraSmoothFollow.eCameraMode.MoveCamera, Camera.mCameraMode);
        Assert.Equal(400, Car1.maxspeed);
        Assert.Equal(12f, Camera.distance);
        Assert.True(Get<ParticleSystem>("Booster1").isPlaying);
        Assert.True(Obj("Helicopter").transform.position.z > 10);
        Assert.Equal("SavePoint7", Get<SavePointHandler>("Level1").mg_CurrentSavePoint.name);
        // JumpEntryCamera starts an iTween on Airtime_val, and the ground hit removes it.
        Run("enter Car1 JumpEntryCamera", "wait 0.5");
        Assert.True(Active("Airtime_val"));
        Assert.NotNull(Get<iTween>("Airtime_val"));
        Run("hit Car1 Ground", "wait 0.1");
        Assert.Null(Get<iTween>("Airtime_val"));
        // A jump that hits Ramp instead of Ground keeps the airtime tween alive, and torque reads
        // 3000, half the 6000 set at the ramp exit.
        Run("enter Car1 CircelEntry", "enter Car1 CircelExit", "enter Car1 JumpEntryCamera", "wait 0.04", "hit Car1 Ramp", "wait 0.1");
        Assert.Equal(3000, Car1.engineTorque);
        Assert.NotNull(Get<iTween>("Airtime_val"));
    }

    [Fact]
    public void StarsCountUpToThree()
    {
        Drive();
        // Five Star entries and one Star2 entry are made, with gaps only between the first four,
        // yet the count stops at three.
        for (int i = 0; i < 4; i++) Run("enter Car1 Star Star", "wait 0.6");
        Run("enter Car1 Star Star", "enter Car1 Star2 Star");
        Assert.Equal(3, Get<InGameUIHandler>("InGameUI").i_levelStar);
    }

    [Fact]
    public void FinishOpensTheWinPageAndCreditsOnce()
    {
        Drive();
        // One star is taken before the finish, so only LevelStar1 should show on the win page.
        Run("enter Car1 Star Star", "wait 3", "enter Car1 FinishLine Finish", "wait 0.1");
        Assert.True(Get<ParticleSystem>("FinishEffect1").isPlaying);
        Run("wait 4");
        Assert.Equal(eGameState.LevelWin, StaticVariables.mGameState);
        Assert.True(Active("LevelStar1"));
        Assert.False(Active("LevelStar2"));
        Assert.Equal("1100", Text("txt_LevelsRewards"));
        int reward = int.Parse(Text("txt_Rewards"));
        // The reward is the level reward plus destruction, for example 1100 + 40 = 1140 if
        // destruction showed 40. That sum is credited and reported as the last score.
        Assert.Equal(1100 + int.Parse(Text("txt_DestructionRewards")), reward);
        Assert.Equal(reward, StaticVariables.iTotalCoins);
        Assert.Equal(2, StaticVariables.iUnlockLevels);
        Assert.Equal(reward, NativePlatform.LastScore);
        // 2X doubles the coins to 2 * reward and hides its button, while unlocked levels stay 2,
        // so the doubling does not repeat the unlock.
        Run("InGameUI OnButtonClick 2X", "wait 3");
        Assert.Equal(2 * reward, StaticVariables.iTotalCoins);
        Assert.False(Active("_2XButton"));
        Assert.Equal(2, StaticVariables.iUnlockLevels);
        Run("InGameUI OnButtonClick Play", "wait 1.5");
        Assert.NotNull(Obj("Upgrade"));
    }

    [Fact]
    public void PauseStopsTimeAndResumesOrLeaves()
    {
        Drive();
        Run("InGameUI OnButtonClick Pause", "wait 0.1");
        // Pause sets timeScale to 0 and Resume restores 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("obj_Pause"));
        Run("InGameUI OnButtonClick Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(eGameState.GamePlay, StaticVariables.mGameState);
        Run("InGameUI OnButtonClick Pause", "wait 0.1", "InGameUI OnButtonClick Menu", "wait 1.5");
        Assert.NotNull(Obj("Upgrade"));
    }

    [Fact]
    public void ControlsAndCameraButtons()
    {
        Drive();
        // Starting from buttons, one Controls click switches to steering and saves it in
        // PlayerPrefs, and a second click switches back.
        Run("InGameUI OnButtonClick Controls");
        Assert.Equal(eCONTROLS.Steering, StaticVariables.mControlState);
        Assert.Equal((int)eCONTROLS.Steering, PlayerPrefs.GetInt(StaticVariables.sv_iprefControls));
        Assert.True(Active("steeringWheel"));
        Assert.Equal("msprite_Button", Get<UnityEngine.UI.Image>("mImg_btnControl").sprite.name);
        Run("InGameUI OnButtonClick Controls");
        Assert.True(Active("buttons"));
        Assert.Equal("msprite_Steering", Get<UnityEngine.UI.Image>("mImg_btnControl").sprite.name);
        // The Camera button sets distance 7 and height 3; the ramp trigger sets the same distance
        // but height 4.
        Run("InGameUI OnButtonClick Camera");
        Assert.Equal(7f, Camera.distance);
        Assert.Equal(3f, Camera.height);
    }

    [Fact]
    public void IntroHandsOverToTheRealCar()
    {
        Level(1);
        // The intro car is hidden at four seconds. By five and a half it has taken over: detached
        // from its parent, non-kinematic and controllable, with the camera following at distance
        // 10.
        Run("wait 4");
        Assert.False(Active("IntroCar"));
        Run("wait 1.5");
        Assert.True(Active("IntroCar"));
        Assert.False(Active("IntroDummy"));
        Assert.Null(Obj("IntroCar").transform.parent);
        Assert.False(Get<Rigidbody>("IntroCar").isKinematic);
        Assert.True(Get<RCC_CarControllerV3>("IntroCar").canControl);
        Assert.Equal("IntroCar", Camera.target.name);
        Assert.Equal(10f, Camera.distance);
    }

    [Fact]
    public void SceneryAndUiMotion()
    {
        Level(1);
        float turned = Obj("Windmill").transform.eulerAngles.y;
        bool seenOff = false, seenOn = false, lampOff = false, lampOn = false;
        // Twenty samples 0.1 s apart cover two seconds, long enough for the bulb and the lamp to
        // be seen both on and off; each flag needs its state only once.
        for (int i = 0; i < 20; i++)
        {
            Run("wait 0.1");
            seenOn |= Active("Bulb");
            seenOff |= !Active("Bulb");
            lampOn |= Active("Lamp") && Get<Renderer>("Lamp").enabled;
            lampOff |= !Get<Renderer>("Lamp").enabled;
        }
        Assert.True(seenOn && seenOff);
        Assert.True(lampOff && lampOn);
        Assert.NotEqual(turned, Obj("Windmill").transform.eulerAngles.y);
        // Entering the finish turns off the game camera and shows FinishCameraView.
        Run("enter Finish Car1");
        Assert.False(Get<UnityEngine.Camera>("GameCamera").enabled);
        Assert.True(Active("FinishCameraView"));
        // Pressing the plus button pulses its scale away from 1, and it settles back to 1 within
        // about a second.
        Run("PlusButtonHolder OnPointerDown", "wait 0.05");
        Assert.NotEqual(1f, Obj("PlusButtonHolder").transform.localScale.x);
        Run("wait 0.2", "InGameUI OnButtonClick FreeCash", "wait 0.1");
        // The free cash page opens from scale 0, and after the wait its button and background
        // reach full scale and alpha.
        Assert.Equal(0f, Obj("obj_FreeCash_Button").transform.localScale.x);
        Run("wait 1");
        Assert.Equal(1f, Obj("PlusButtonHolder").transform.localScale.x);
        Assert.Equal(1f, Get<CanvasGroup>("obj_FreeCash_BG").alpha);
        Assert.Equal(1f, Obj("obj_FreeCash_Button").transform.localScale.x);
        Assert.Equal(1f, Obj("obj_FreeCash_Button").transform.localScale.z);
        Assert.Equal(eGameState.FreeCash, StaticVariables.mGameState);
    }
}
