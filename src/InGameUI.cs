/*
 * Spawns the in-game canvas prefab after each scene load, except in the menu, options, level
 * select, about and splash scenes.
 */
using UnityEngine;

public class InGameUI : MonoBehaviour {

    private static InGameUI inGameUI;
    public GameObject inGameCanvas;

    void Awake()
    {
        // Only the first instance that wakes is kept as the reference; later ones do not replace
        // it.
        if (inGameUI == null)
        {
            inGameUI = this;
        }   
    }

    void OnLevelWasLoaded(int level)
    {
        // Other instances return here, so the canvas is spawned once per load.
        if (this != inGameUI)
            return;

        if (Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "Options" && Application.loadedLevelName != "LevelSelect" &&
            Application.loadedLevelName != "LevelSelect2" && Application.loadedLevelName != "LevelSelect3" && Application.loadedLevelName != "About" &&
            Application.loadedLevelName != "StudioSplash")
        {
            Instantiate(inGameCanvas);
        }
    }
}
