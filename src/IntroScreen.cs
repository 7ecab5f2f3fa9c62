/*
 * Loads the main menu half a second after the first frame; done keeps Update from scheduling the
 * load again.
 */
using UnityEngine;

public class IntroScreen : MonoBehaviour {

    bool done;

	void Start () {
	    done = false;
	}
	
	void Update () {
        if (!done)
        {
            Invoke("StartGame", 0.5f);
            done = true;
        }
	}

    void StartGame()
    {
        Application.LoadLevel("MainMenu");
    }
}
