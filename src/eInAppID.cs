/// <summary>
/// In-app products: no ads, all levels, all vehicles, or everything.
/// </summary>
public enum eInAppID
{
    NoAds,
    AllLevels,
    AllVehicles,
    All
}
