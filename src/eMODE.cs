/// <summary>
/// Play modes: level play or free roam.
/// </summary>
public enum eMODE
{
    Levels,
    FreeRoam
}
