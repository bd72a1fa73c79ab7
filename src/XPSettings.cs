/// <summary>
/// Settings kept across scenes: the chosen board's texture, its top speed, the level that the
/// loader opens next and whether this is the bought version.
/// </summary>
public class XPSettings
{
    // The name of a texture under Resources.
    public static string currentBike = "BlankBoard";

    // A squared speed, as SkateTest compares it with sqrMagnitude.
    public static float topSpeed = 400;

    public static string CurrentLevelToLoad;

    public static bool isBoughtVersion = false;
}
