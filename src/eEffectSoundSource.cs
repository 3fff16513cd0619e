/// <summary>
/// Effect sounds passed to SoundsHandler.OnPlayEffect, such as Button.
/// </summary>
public enum eEffectSoundSource
{
    Button,
    LevelFail,
    LevelFailResume,
    LevelComplete,
    ArrowHit,
    ArrowPull,
    ArrowRelease
}
