using UnityEngine;
using Xunit;

public class BridgeTests : GameTest
{
    [Fact]
    public void UnpaidPurchaseCallsNothingBackAndPaidOneDoes()
    {
        var called = 0;
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Menu, 1);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.NoAds, s => called++);
        Assert.Equal(0, called);
        Assert.False(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.NoAds));
        NativePlatform.Paid = true;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.NoAds, s => called++);
        Assert.Equal(1, called);
        Assert.True(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.NoAds));
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Menu, 1);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "page ad"));
    }

    [Fact]
    public void WatchedVideoCallsBackWithItsState()
    {
        eBUTTON_CALL_STATE? back = null;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ResumeVideoAds, s => back = s);
        Assert.Equal(eBUTTON_CALL_STATE.ResumeVideoAds, back);
        Assert.Equal(0, StaticVariables.iTotalCoins);
    }

    [Fact]
    public void SocialTasksPayOnceWhileFreeCoinsPayEachTime()
    {
        var bridge = ExternalInterfaceHandler.Instance;
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Insta);
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Insta);
        Assert.Equal(500, StaticVariables.iTotalCoins);
        Assert.True(bridge.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Insta));
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_GiftBox);
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_GiftBox);
        Assert.Equal(2000, StaticVariables.iTotalCoins);
        Assert.False(bridge.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_GiftBox));
        Assert.False(bridge.getSocialButtonStatus(eBUTTON_CALL_STATE.Rate));
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate);
        Assert.True(bridge.getSocialButtonStatus(eBUTTON_CALL_STATE.Rate));
        Assert.Equal(2000, StaticVariables.iTotalCoins);
    }
}

public class LevelRuleTests : GameTest
{
    [Fact]
    public void LocksFollowUnlockedLevels()
    {
        StaticVariables.iUnlockLevels = 3;
        Garage();
        LevelSelectionHandler._instance.Check_BtnVis();
        Assert.False(Active("Lock3"));
        Assert.True(Active("Lock4"));
        LevelSelectionHandler._instance.Unlock_AllLevels();
        Assert.False(Active("Lock15"));
        Assert.Equal(15, StaticVariables.iUnlockLevels);
    }

    [Fact]
    public void ReviveReturnsTheCarToItsSavePointWithFireOut()
    {
        Drive();
        Run("enter Car1 SavePointA", "enter Car1 LevelFail", "wait 1");
        var car = Obj("Car1");
        car.transform.position = new Vector3(50, -20, 300);
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, -9, 30);
        Assert.True(car.GetComponent<VehicleController>().obj_Fire.activeSelf);
        InGameCarHandler.instance.Call_VideoSuccesEvent();
        Assert.Equal(Obj("SavePointA").transform.position.ToString(), car.transform.position.ToString());
        Assert.Equal(Vector3.zero.ToString(), car.GetComponent<Rigidbody>().velocity.ToString());
        Assert.False(car.GetComponent<VehicleController>().obj_Fire.activeSelf);
        Assert.Equal(eGameState.GamePlay, StaticVariables.mGameState);
    }
}
