/// <summary>
/// One instance for the whole run. currentLevel is the level being played: a Level at Position0
/// until something sets another.
/// </summary>
public class LevelManager {
    public static readonly LevelManager Instance = new LevelManager();

    public Level currentLevel = new Level();
}
