/*
 * Pauses the game and hides the in-game UI to ask for a rating, unless the rateUs preference is
 * already -1. Either answer stores -1, unpauses, restores the UI and destroys the prompt; Yes also
 * opens a store page.
 */
using UnityEngine;

public class CanvasRateUs : MonoBehaviour {

	private const string rateUsKey = "rateUs";

	void Awake () {
		if (PlayerPrefs.GetInt (rateUsKey) == -1) {
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		CanvasInGame.HideUI ();
		GameState.Pause ();
	}

	public void Yes () {
		DisableRateUs ();
		GameState.UnPause ();
		CanvasInGame.ShowUI ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.PrivoLia.CrystalParadox");
		Destroy (gameObject);
	}

	public void No () {
		DisableRateUs ();
		GameState.UnPause ();
		CanvasInGame.ShowUI ();
		Destroy (gameObject);
	}

	private void DisableRateUs () {
		PlayerPrefs.SetInt (rateUsKey, -1);
	}
}
