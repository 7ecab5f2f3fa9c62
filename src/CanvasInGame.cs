/*
 * Stores the latest in-game canvas in a static field so HideUI and ShowUI can toggle it. Its
 * buttons load the main menu or reload the level.
 */
using UnityEngine;

public class CanvasInGame : MonoBehaviour {

	public static CanvasInGame canvasInGame;

	void Awake () {
		canvasInGame = this;
	}

	public void MainMenuButton() {
		Application.LoadLevel ("MainMenu");
	}

	public void RestartLevel() {
		GameState.ReloadLevel ();
	}

	public static void HideUI () {
		canvasInGame.gameObject.SetActive (false);
	}

	public static void ShowUI () {
		canvasInGame.gameObject.SetActive (true);
	}
}
