/// <summary>
/// Values of StaticVariables.mGameState; a revive sets GamePlay again.
/// </summary>
public enum eGameState
{
    None,
    VehicleSelection,
    GamePlay,
    Pause,
    LevelWin,
    LevelFailed,
    Shop,
    FreeCash,
    Rate,
    Share
}
