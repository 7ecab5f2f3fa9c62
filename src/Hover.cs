/*
 * Bobs its object about its start position along a sine of Time.time at 6 radians per second, 10
 * units either side.
 */
using UnityEngine;

public class Hover : MonoBehaviour {

    Vector3 startPosition;
    float hoverSpeed;
    float startTime;
    float height;

	void Start () {
        startTime = Time.time;
	    startPosition = transform.position;
	    hoverSpeed = 6;
	    height = 10;
	}

	void Update () {
        transform.position = startPosition + height * Vector3.up * Mathf.Sin(hoverSpeed * Time.time);
	}
}
