using UnityEngine;

/// <summary>
/// Each box registers itself; once all are in place, every box lowers every registered box until
/// all reach y -0.4.
/// </summary>
public class Box : MonoBehaviour {

	private const float dropSpeed = 1f;

	// Use this for initialization
	void Start () {
		GameObjectsManager.boxes.Add (this);
	}
	
	// Update is called once per frame
	void Update () {
		// Every Box instance runs this loop, so boxes descend faster the more boxes there are.
		if (GameObjectsManager.allBoxesInPlace && !GameObjectsManager.boxesAreDown) {
			bool allDown = true;
			foreach (Box b in GameObjectsManager.boxes) {
				// A static that fell off the board was destroyed and is skipped.
				if (b == null)
					continue;
				if (b.transform.position.y > -.4f) {
					b.transform.position += Vector3.down * Time.deltaTime * dropSpeed;
					allDown = false;
				}
			}
			if (allDown) {
				GameObjectsManager.boxesAreDown = true;
			}
		}
	}
}
