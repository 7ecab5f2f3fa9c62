/*
 * Makes a level button non-interactive and turns its label black when GameState.levelsUnlocked is
 * below buttonLevel; for example, with 3 unlocked, button 4 is locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAvailability : MonoBehaviour {

	public int buttonLevel;

	// Use this for initialization
	void Start () {
		Button button = GetComponent<Button> ();
		if (GameState.levelsUnlocked < buttonLevel) {
			button.interactable = false;
			Text text = button.gameObject.GetComponentInChildren<Text> ();
			text.color = Color.black;
		}
	}
}
