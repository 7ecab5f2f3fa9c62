/*
 * Keeps one audio player alive across scene loads; the first instance stays and later copies
 * destroy themselves. Each frame the slide sound loops while GameObjectsManager reports a moving
 * box, and after each load the song plays unless a tutorial object exists.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {
	public static AudioScript audioScript;
	public AudioSource songSource, slideSource, levelCompleteSource, fallingSource;

	// Use this for initialization
	void Awake () {
		if (audioScript == null) {
			audioScript = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GameObjectsManager.anyBoxIsMoving) {
			if (!slideSource.isPlaying) {
				slideSource.Play();
			}
		} else if (slideSource.isPlaying) {
			slideSource.Stop();
		}
	}

	public void PlayLevelComplete() {
		songSource.Stop();
		levelCompleteSource.Play ();
	}

	public void PlayFalling() {
		fallingSource.Play ();
	}

	public void PlayMusic() {
		// The song does not start while the level-complete clip is still sounding.
		if (!levelCompleteSource.isPlaying) {
			songSource.Play ();
		}
	}

	void OnLevelWasLoaded(int level) {
		if (Tutorial.tutorial == null) {
			if (!songSource.isPlaying) {
				songSource.Play();
			}
		} else {
			songSource.Stop();
		}
	}
}
