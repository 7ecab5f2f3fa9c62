/*
 * Marks a goal spot as filled. Each frame, an upward ray of length 1 sets boxDetected when it hits
 * a Box, Mimic or IceBox tagged collider. The flag is cleared while any registered slider is
 * moving, so detection counts only once pieces settle.
 */
using UnityEngine;

public class DetectBox : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    public bool boxDetected;

    void Start () {
	    boxDetected = false;
	    ray = new Ray(transform.position, transform.up);
	}

	void Update () {

	    foreach (Slider slider in GameObjectsManager.sliders)
	    {
            // Sliders destroyed after falling stay in the shared list as null, so they are
            // skipped.
            if(slider != null && slider.moving)
	        {
	            boxDetected = false;
	            return;
	        }
	    }

        if (Physics.Raycast(ray, out hit, 1))
	    {
	        if (hit.collider.gameObject.tag == "Box" || hit.collider.gameObject.tag == "Mimic" || hit.collider.gameObject.tag == "IceBox")
	        {
	            boxDetected = true;
	        }
	        else
	        {
	            boxDetected = false;
	        }
	    }
	    else
	    {
	        boxDetected = false;
	    }
	}
}
