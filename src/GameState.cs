using UnityEngine;

public class GameState : MonoBehaviour {

    private static GameState gameState;
    private static string[] levelNames;
    public static int levelsUnlocked;
    private const string luKey = "levelsUnlocked";
    public static bool paused;

    void Awake()
    {
        // Only the first instance persists across scenes; duplicates created by reloading a scene
        // destroy themselves.
        if (gameState == null)
        {
            gameState = this;
            DontDestroyOnLoad(gameState);
        }
        else
            Destroy(this.gameObject);

        // Level order here decides unlock order: index i holds level number i + 1, and the last
        // entry is the ending scene.
        if (levelNames == null)
        {
            levelNames = new string[]
            {
                "Level1",   // tutorial
                "Level2",   // basic
                "Level3",   // basic
                "Level4",   // basic
                "Level5",   // basic
                "Level6",   // basic
                "Level7",   // basic
                "Level8",   // basic
                "Level9",   // basic
                "Level10",   // basic
                "Level11",  // mimic tutorial
                "Level12",  // basic
                "Level13",  // basic
                "Level14",  // basic
                "Level15",  // basic
                "Level16",  // basic
                "Level17",  // basic
                "Level18",  // basic
                "Level19",  // basic
                "Level20",  // mimic
                "Level21",  // mimic
                "Level22",  // mimic
                "Level23",  // mimic
                "Level24",  // mimic
                "Level25",  // mimic
                "Level26",  // mimic
                "Level27",  // mimic
                "Level28",  // mimic
                "Level29",  // mimic
                "Level30",  // mimic
                "Level31",  // mimic
                "Level32",  // mimic
                "Level33",  // ice tutorial
                "Level34",  // ice
                "Level35",  // ice
                "Level36",  // ice
                "Level37",  // ice
                "Level38",  // ice
                "Level39",  // ice
                "Level40",  // ice
                "Level41",  // ice and mimic
                "Level42",  // ice and mimic
                "Level43",  // ice and mimic
                "Level44",  // ice and mimic
                "Level45",  // ice and mimic
                "Ending"    // ending               
            };
        }

        // A fresh install starts with only the first level unlocked, saved right away.
        if (PlayerPrefs.HasKey(luKey))
            levelsUnlocked = PlayerPrefs.GetInt(luKey);
        else
        {
            levelsUnlocked = 1;
            PlayerPrefs.SetInt(luKey, levelsUnlocked);
        }

        // Audio settings are applied here, so AudioScript.audioScript must already be set when
        // this Awake runs.
        Options.LoadPreferences();
    }

    static void LevelCompletedNum(int levelCompleted)
    {
        // n is the level number to unlock; it may reach levelNames.Length, meaning the ending
        // entry.
        int n = levelCompleted + 1;

        // Progress only grows, so replaying an early level never lowers levelsUnlocked.
        if (n > levelsUnlocked && n < levelNames.Length + 1)
        {
            levelsUnlocked = n;
            PlayerPrefs.SetInt(luKey, levelsUnlocked);
        }
    }

    public static void EraseProgress()
    {
        // Only the stored value is reset; levelsUnlocked in memory keeps its value until the next
        // Awake reads it.
        PlayerPrefs.SetInt(luKey, 1);
    }

    // used for when the player finishes a level. not for menus
    public static void LoadNextLevel()
    {
        string currentLevelName = Application.loadedLevelName;
        // The first letter is upper-cased so a scene named in lower case still matches its entry
        // in levelNames.
        currentLevelName = char.ToUpper(currentLevelName[0]) + currentLevelName.Substring(1);

        // An unknown scene gives -1, which then unlocks level 1 and loads the first entry.
        int levelCompleted = System.Array.IndexOf(levelNames, currentLevelName);

        // levelCompleted is a zero-based index, so +1 gives the level number, e.g. "Level3" at
        // index 2 passes 3 and unlocks 4.
        LevelCompletedNum(levelCompleted + 1);

        if(levelCompleted + 1 < levelNames.Length)
            Application.LoadLevel(levelNames[levelCompleted + 1]);
    }

    //used for menus/level select
    public static void PlayLevel(int levelNum)
    {
        // levelNum is one-based; numbers past the end load the last entry, the ending scene.
        if (levelNum <= levelNames.Length)
        {
            Application.LoadLevel(levelNames[levelNum - 1]);
        }
        else
            Application.LoadLevel(levelNames[levelNames.Length - 1]); //load credits
    }

    public static void ReloadLevel()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public static void Pause()
    {
        // Setting timeScale to zero stops deltaTime-driven movement and WaitForSeconds while
        // paused.
        Time.timeScale = 0f;
        paused = true;
    }

    public static void UnPause()
    {
        Time.timeScale = 1f;
        paused = false;
    }
}
