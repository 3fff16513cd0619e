/// <summary>
/// Background sound choices, with NOSound as the silent option.
/// </summary>
public enum eBGSoundSource
{
    Menu,
    GamePlay,
    NOSound
}
