/*
 * A static registry of the scene's boxes, mimics and sliders, plus level-wide flags. Awake, which
 * runs again on each level load, empties the lists and clears the flags so the new scene's pieces
 * register fresh in their own Start. Update recomputes anyBoxIsMoving from the sliders every
 * frame, and PlayerMovement uses it to block input.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectsManager : MonoBehaviour {

    public static List<Box> boxes;
    public static List<Mimic> mimics;
    public static List<Slider> sliders;

    public static bool allBoxesInPlace;
    public static bool boxesAreDown;
    public static bool anyBoxIsMoving;

    void Awake ()
    {
        // Lists are created once and then cleared, so other scripts' references to them stay valid
        // across levels.
        if (boxes == null)
            boxes = new List<Box>();
        else
            boxes.Clear();

        if (mimics == null)
            mimics = new List<Mimic>();
        else
            mimics.Clear();

        if (sliders == null)
            sliders = new List<Slider>();
        else
            sliders.Clear();

        allBoxesInPlace = false;
        boxesAreDown = false;
        anyBoxIsMoving = false;
    }
    
	void Start () {
	
	}
	
	void Update () {

        bool tempAnyBoxMoving = false;

        foreach (Slider slider in sliders)
        {
            // Destroyed sliders remain as null entries until the next reset.
            if (slider == null)
                continue;

            if (slider.moving)
                tempAnyBoxMoving = true;
        }

        anyBoxIsMoving = tempAnyBoxMoving;
    }

    void OnLevelWasLoaded(int level)
    {
        Awake();
    }
}
