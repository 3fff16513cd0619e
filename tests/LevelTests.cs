using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static RCC_CarControllerV3 Car1 { get { return Get<RCC_CarControllerV3>("Car1"); } }
    static CameraSmoothFollow Camera { get { return Get<CameraSmoothFollow>("GameCamera"); } }

    [Fact]
    public void ReachingACarShowsItLockedWithCostVideosAndShareOrOwned()
    {
        Level(1);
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
        Assert.Equal(0, StaticVariables.iSelectedCar);
    }

    [Fact]
    public void WinAndFailPagesCountTheirAirtimeReward()
    {
        Drive();
        Run("enter Car1 JumpEntryCamera", "wait 1", "hit Car1 Ground", "InGameUI OnButtonClick Pause", "wait 0.1", "InGameUI OnButtonClick Retry", "wait 3");
        Assert.Equal("50", Text("txt_AirTimeRewards_LF"));
        Run("InGameUI OnButtonClick Menu", "wait 1.5", "Upgrade OnBtnClick Btn_Play", "wait 1.5", "Levels OnLevelClick 1", "wait 1.5");
        Run("enter Car1 MyChar", "InGameUI OnButtonClick Play", "wait 6.5", "InGameUI ShowInGameAfterLevelsShown");
        Run("enter Car1 JumpEntryCamera", "wait 1", "hit Car1 Ground", "enter Car1 FinishLine Finish", "wait 4");
        Assert.Equal("100", Text("txt_AirTimeRewards"));
    }

    [Fact]
    public void LevelFailedReviveSkipAndVideo()
    {
        Drive();
        Run("enter Car1 SavePointA", "enter Car1 LevelFail", "wait 1");
        Assert.True(Active("Fire"));
        Assert.Equal(1f, Obj("mg_ReviveObj").transform.localScale.y);
        Assert.Contains("page ad ResumePage", Output);
        Obj("Car1").transform.position = new Vector3(0, -40, 90);
        Run("InGameUI OnWatchtoContinue", "wait 0.1");
        Assert.Equal(Obj("SavePointA").transform.position.ToString(), Obj("Car1").transform.position.ToString());
        Assert.False(Active("Fire"));
        Assert.Equal(eGameState.GamePlay, StaticVariables.mGameState);
        Assert.Contains("plays _LF_RESUMESound", Output);
        Run("hit Car1 Helicopter", "wait 1", "InGameUI OnReviveSkip", "wait 3");
        Assert.Equal(eGameState.LevelFailed, StaticVariables.mGameState);
        Assert.True(Active("obj_LF"));
        Assert.Equal(int.Parse(Text("txt_Rewards_LF")), StaticVariables.iTotalCoins);
        Assert.Equal("300", Text("txt_LevelsRewards_LF"));
    }
}
