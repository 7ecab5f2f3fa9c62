using UnityEngine;

public class CanvasMainMenu : MonoBehaviour {
	public void PlayButton () {
		// With 1 unlocked, play starts the tutorial. At 46, one past the last level, it loads
		// level 45 again. Otherwise GameState.PlayLevel opens the highest unlocked level.
		if (GameState.levelsUnlocked == 1) {
			Application.LoadLevel("Tutorial");
		} else if (GameState.levelsUnlocked == 46) {
			Application.LoadLevel("Level45");
		} else {
			GameState.PlayLevel(GameState.levelsUnlocked);
		}
	}

	public void LevelSelectButton () {
		Application.LoadLevel ("LevelSelect");
	}

	public void OptionsButton () {
		Application.LoadLevel("Options");
	}
}
