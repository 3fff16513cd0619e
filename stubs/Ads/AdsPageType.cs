// Plain stand-in for the ad SDK's page types (not the SDK's code).
public enum AdsPageType
{
    none,
    upgradeOrLevelSelection
}
