/*
 * Confirmation buttons: Yes erases saved progress, and both buttons return to Options.
 */
using UnityEngine;

public class CanvasEraseProgress : MonoBehaviour {
	public void YesButton () {
		GameState.EraseProgress();
		Application.LoadLevel("Options");
	}

	public void CancelButton () {
		Application.LoadLevel("Options");
	}
}
