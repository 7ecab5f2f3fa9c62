/*
 * Options menu handlers: return to the main menu, open the About scene, open a store page, or hide
 * this canvas and spawn the erase-confirmation canvas.
 */
using UnityEngine;

public class CanvasOptions : MonoBehaviour {

	public GameObject eraseCanvas;
	
	public void MainMenuButton () {
		Application.LoadLevel ("MainMenu");
	}

	public void EraseProgress () {
		// This canvas is hidden rather than destroyed while the confirmation canvas is shown.
		gameObject.SetActive (false);
		Instantiate(eraseCanvas);
	}
	
	public void Rate () {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.PrivoLia.CrystalParadox0");
	}

	public void About () {
		Application.LoadLevel("About");
	}
}
