/*
 * Button handlers that return to the Options scene or open a web page.
 */
using UnityEngine;

public class CanvasAbout : MonoBehaviour {

	public void Exit () {
		Application.LoadLevel("Options");
	}

	public void Website () {
		Application.OpenURL("http://www.privolia.com");
	}
}
