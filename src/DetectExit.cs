/*
 * Ends a level at the exit tile. Each frame it checks every DetectBox found at start; when all
 * report a box, it sets the shared allBoxesInPlace flag and plays the child particles. Once
 * boxesAreDown is set and an upward ray of length 1 hits the Player with no Tutorial in the scene,
 * LevelEnd runs once. LevelEnd speeds up the particles, plays the completion sound, waits two
 * seconds and loads the next level.
 */
using UnityEngine;
using System.Collections;

public class DetectExit : MonoBehaviour {

    Ray ray;
    RaycastHit hit;

    DetectBox[] boxDetectors;

    public bool levelEnded;
    public float timeLevelEnded;

    private Tutorial tutorial;
	
	void Start () {
        levelEnded = false;
        boxDetectors = FindObjectsOfType<DetectBox>();
        ray = new Ray(transform.position, transform.up);
	    tutorial = FindObjectOfType<Tutorial>();
	}
	
	void Update () {

        // levelEnded keeps the coroutine from starting twice, and PlayerMovement reads it to stop
        // input.
        if (levelEnded)
        {
            return;
        }

        // With no DetectBox in the scene the loop does nothing, and this stays true.
        bool allBoxesDetected = true;

	    foreach (DetectBox detector in boxDetectors)
	    {
	        if (!detector.boxDetected)
	        {
	            allBoxesDetected = false;
	            break;
	        }
	    }

        if (allBoxesDetected)
        {
            GameObjectsManager.allBoxesInPlace = true;

            ParticleSystem p = this.gameObject.transform.GetComponentInChildren<ParticleSystem>();

            p.Play();
        }

        if (GameObjectsManager.boxesAreDown && Physics.Raycast(ray, out hit, 1))
        {
            if (hit.collider.gameObject.tag == "Player" && tutorial == null)
            {
                StartCoroutine(LevelEnd());
                levelEnded = true;
                timeLevelEnded = Time.time;
            }
        }
            
    }

    IEnumerator LevelEnd()
    {
        ParticleSystem p = transform.GetComponentInChildren<ParticleSystem>();
        p.startSpeed = 7;

        // play sound
        AudioScript.audioScript.PlayLevelComplete();

        // WaitForSeconds uses scaled time, so a pause with a zero timeScale holds the level load
        // back.
        yield return new WaitForSeconds(2);

        GameState.LoadNextLevel();
    }
}
