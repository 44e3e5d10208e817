/// <summary>
/// Names the sound effects, with NONE as the zero default.
/// </summary>
public enum SoundID
{
    NONE,
    NO,
    DART,
    WIN,
    LOSE,
    WARNING,
}
