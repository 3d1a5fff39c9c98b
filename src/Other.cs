/// <summary>
/// Names of the sound clips that AudioSourceManager plays.
/// </summary>
public static class Other
{
    public const string buttonClick = "buttonClick";
    public const string BGM = "BGM";
    public const string GameOver = "GameOver";
}
