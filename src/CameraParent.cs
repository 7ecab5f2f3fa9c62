/*
 * When destroyed, detaches its child camera and enables it, so the camera outlives this object.
 */
using UnityEngine;

public class CameraParent : MonoBehaviour {

	private Camera charCamera;

	// Use this for initialization
	void Start () {
		charCamera = GetComponentInChildren<Camera>();
		Debug.Log (charCamera);
	}

	void OnDestroy () {
		charCamera.transform.parent = null;
		charCamera.enabled = true;
	}
}
