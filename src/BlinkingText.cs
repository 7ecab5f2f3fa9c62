/*
 * Waits waitSecondsBeforeBlinking, then adds one TapScreenForMenu component and toggles
 * blinkingObject on and off every half second.
 */
using UnityEngine;

public class BlinkingText : MonoBehaviour {

	private float timeElapsed;

	public GameObject blinkingObject;

	public float waitSecondsBeforeBlinking;

	private bool started;

	// Use this for initialization
	void Start () {
		timeElapsed = 0;
		started = false;
	}
	
	// Update is called once per frame
	void Update () {
		timeElapsed += Time.deltaTime;
		if (!started) {
			if (timeElapsed >= waitSecondsBeforeBlinking) {
				// timeElapsed is not reset here, so with a wait of 0.5 s or more the first toggle
				// comes on the next frame.
				started = true;
				gameObject.AddComponent<TapScreenForMenu>();
			}
		} else if (timeElapsed > 0.5f) {
			blinkingObject.active = !blinkingObject.active;
			timeElapsed = 0;
		}
	}
}
