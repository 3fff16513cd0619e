// Plain stand-in for the ad SDK's game settings (not the SDK's code): it prints what it is asked.
using UnityEngine;

public class GameConfigs2018
{
    public static int rewardForThisLevel;
    public static GameConfigs2018 mee = new GameConfigs2018();

    public void showPreLCScoreDouble()
    {
        Debug.Log("[Ads] double-score offer for " + rewardForThisLevel);
    }
}
