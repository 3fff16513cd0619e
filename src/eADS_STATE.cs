/// <summary>
/// Ad slots; OnAdsRelatedCalls passes the member's name as the page.
/// </summary>
public enum eADS_STATE
{
    Menu,
    Upgrades,
    GamePlay,
    ResumePage,
    LevelFailed
}
