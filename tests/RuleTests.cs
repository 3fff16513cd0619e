/*
 * Checks reward rules. BridgeTests calls ExternalInterfaceHandler.Instance directly to test ad
 * suppression and one-time social rewards. RewardRuleTests drives level 15 to check fail and win
 * payouts and level unlocking. Payment goes through NativePlatform.Paid, and ads are counted in
 * the Output log.
 */
using UnityEngine;
using Xunit;

public class BridgeTests : GameTest
{
    [Fact]
    public void BoughtNoAdsStopsPageAds()
    {
        var called = 0;
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Menu, 1);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.NoAds, s => called++);
        // Unpaid, the callback is not invoked and the NoAds status stays false.
        Assert.Equal(0, called);
        Assert.False(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.NoAds));
        NativePlatform.Paid = true;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.NoAds, s => called++);
        Assert.Equal(1, called);
        Assert.True(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.NoAds));
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Menu, 1);
        // Only the page ad request made before buying is logged; the request after NoAds produces
        // no entry.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "page ad"));
    }

    [Fact]
    public void SocialTasksPayOnceWhileFreeCoinsPayEachTime()
    {
        var bridge = ExternalInterfaceHandler.Instance;
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Insta);
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Insta);
        // FreeCash_Insta pays 500 once; the repeat call adds nothing, and the task shows as done.
        Assert.Equal(500, StaticVariables.iTotalCoins);
        Assert.True(bridge.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Insta));
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_GiftBox);
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_GiftBox);
        // The video call and two gift box calls add 1500 together, and the gift box status stays
        // false, so it keeps paying.
        Assert.Equal(2000, StaticVariables.iTotalCoins);
        Assert.False(bridge.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_GiftBox));
        Assert.False(bridge.getSocialButtonStatus(eBUTTON_CALL_STATE.Rate));
        bridge.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate);
        // Rate pays nothing and only flips its status.
        Assert.True(bridge.getSocialButtonStatus(eBUTTON_CALL_STATE.Rate));
        Assert.Equal(2000, StaticVariables.iTotalCoins);
    }
}

public class RewardRuleTests : GameTest
{
    [Fact]
    public void FailPaysItsCappedLevelRateAndTicksOnlyWhileDriving()
    {
        StaticVariables.iUnlockLevels = 15;
        Drive(15);
        // Five seconds are spent paused, yet destruction pays only 30, so it counts only while
        // driving. Level 15 pays 1000 on fail, giving 1000 + 30 = 1030.
        Run("wait 3.1", "InGameUI OnButtonClick Pause", "wait 0.1", "wait 5", "InGameUI OnButtonClick Retry", "wait 3");
        Assert.Equal("1000", Text("txt_LevelsRewards_LF"));
        Assert.Equal("30", Text("txt_DestructionRewards_LF"));
        Assert.Equal(1030, StaticVariables.iTotalCoins);
    }

    [Fact]
    public void WinUnlocksOnlyFromTheHighestLevelAndNeverPastTheLast()
    {
        StaticVariables.iUnlockLevels = 15;
        Drive(15);
        Run("enter Car1 FinishLine Finish", "wait 4");
        // Level 15 is the last level, so the win pays 2500 and unlocked levels stay at 15.
        Assert.Equal("2500", Text("txt_LevelsRewards"));
        Assert.Equal(15, StaticVariables.iUnlockLevels);
        // After lowering the unlock to 3, a win on level 1 must leave it at 3, because only the
        // highest unlocked level unlocks the next one.
        StaticVariables.iUnlockLevels = 3;
        Run("InGameUI OnButtonClick Menu", "wait 1.5");
        Pick(1);
        GetIn();
        Run("enter Car1 FinishLine Finish", "wait 4");
        Assert.Equal(eGameState.LevelWin, StaticVariables.mGameState);
        Assert.Equal(3, StaticVariables.iUnlockLevels);
    }
}
