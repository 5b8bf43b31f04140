/// <summary>
/// How the computer picks its line (AIManager).
/// </summary>
public enum LevelDifficulty
{
    Easy,
    Medium,
    Hard
}
