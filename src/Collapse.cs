/*
 * Makes a tile drop away after the player leaves it. A short upward ray watches for a
 * Player-tagged collider. Once something was seen above and the ray then hits nothing, the tile
 * sinks at 6 units per second until y is no longer above -1, then is destroyed.
 */
using UnityEngine;

public class Collapse : MonoBehaviour {
    bool somethingAbove;
    bool makeFall;
    float fallSpeed = 6;

    RaycastHit hit;
    Ray ray;

    void Start()
    {
        somethingAbove = false;
        makeFall = false;
        // The ray is built once from the start position, so it does not follow the tile while it
        // falls.
        ray = new Ray(transform.position, transform.up);
    }

	void Update () {
	    // While the ray hits anything, the falling branch is skipped for that frame.
	    if (Physics.Raycast(ray, out hit, 0.2f))
	    {
            if(hit.collider.gameObject.tag == "Player")
                somethingAbove = true;
        }
	    else if (somethingAbove)
	    {
	        somethingAbove = false;
	        makeFall = true;
	    }
        else if (makeFall)
        {
            if (transform.position.y > -1)
            {
                transform.position += Vector3.down * Time.deltaTime * fallSpeed;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }
}
