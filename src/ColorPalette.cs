/*
 * Holds an inspector-set color array, reachable through a static reference to the first instance
 * that wakes.
 */
using UnityEngine;

public class ColorPalette : MonoBehaviour {

    public static ColorPalette colorPalette;
    public Color[] colors; 

	// Use this for initialization
	void Awake () {
	    if (colorPalette == null)
	    {
	        colorPalette = this;
	    }
	}
}
