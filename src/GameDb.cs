/// <summary>
/// Holds player progress, a help-read flag and sound and music toggles with starting defaults, plus
/// one schema version shared by every instance.
/// </summary>
public class GameDb
{
    public bool isReadHelp = false;
    public int highscore = 0;
    public int numOfRetries = 0;
    public bool soundEnabled = true;
    public bool musicEnabled = true;

    public static readonly int LatestGameDbSchemaVersion = 1;
}
