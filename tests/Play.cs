using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as example/ does, from saved preferences that each test sets first.
static class Play
{
    public static void Fresh(int levelsOpen = 0)
    {
        PlayerPrefs.DeleteAll();
        if (levelsOpen > 0) PlayerPrefs.SetInt("levelsUnlocked", levelsOpen);
        PlayerPrefs.Save();
        Game.Start();
    }

    public static void Go(string scene)
    {
        Application.LoadLevel(scene);
        Player.Run(0.1f);
    }

    public static string Scene => Application.loadedLevelName;
    public static string Board => Game.Show().Split('\n').First(l => l.StartsWith("board:"));
    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    public static Button Button(string caption) =>
        UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.GetComponentInChildren<Text>().text == caption);

    // The first frames of a swipe on the right half: the move has begun when it returns.
    public static void StartSwipe(Vector2 by)
    {
        var at = new Vector2(600, 240);
        Player.Touch(new Touch { position = at, phase = TouchPhase.Began });
        Player.Frame();
        Player.Touch(new Touch { position = at + by, deltaPosition = by, phase = TouchPhase.Moved });
        Player.Frame();
    }

    public static void FinishLevel()
    {
        for (int i = 0; i < 4; i++) Game.Do("swipe right");
        Player.Run(2.1f);
    }
}
