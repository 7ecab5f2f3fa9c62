/*
 * A trigger child of a Slider that remembers the collider touching it and, on request, pushes that
 * collider's Slider toward a side. TryMovingCollider returns true when the pushed slider moved.
 * Box sliders, and IceBox sliders pushed by a Player or Mimic, get false as the second argument;
 * all other sliders get true.
 */
using UnityEngine;

public class Bumper : MonoBehaviour {

	public enum Side { up, right, left, down, none };
	public Side side;
	public bool wasHit;
	private Slider parentSlider;
	private GameObject collidingObject;

	// Use this for initialization
	void Start () {
		wasHit = false;
		parentSlider = transform.parent.GetComponent<Slider>();
	}

	void OnTriggerEnter (Collider collider) {
		wasHit = true;
		collidingObject = collider.gameObject;
	}

	void OnTriggerStay (Collider collider) {
		// Re-stores the collider on every physics step while contact lasts, which keeps wasHit
		// true.
		OnTriggerEnter (collider);
	}

	void OnTriggerExit (Collider collider) {
		wasHit = false;
		collidingObject = null;
	}

	public bool TryMovingCollider (Side sideToMoveTo) {
		bool wasMoving = false;
		if (collidingObject != null) {
			Bumper collidingBumper = collidingObject.GetComponent<Bumper>();
			if (collidingBumper != null) {
				if (collidingBumper.parentSlider.gameObject.tag == "Box") {
					if (collidingBumper.parentSlider.CheckSideAndMove(sideToMoveTo, false)) {
						wasMoving = true;
					}
				} else if (collidingBumper.parentSlider.gameObject.tag == "IceBox" 
				           && (parentSlider.gameObject.tag == "Player" || parentSlider.gameObject.tag == "Mimic")) {
					if (collidingBumper.parentSlider.CheckSideAndMove(sideToMoveTo, false)) {
						wasMoving = true;
					}
				} else if (collidingBumper.parentSlider.CheckSideAndMove(sideToMoveTo, true)) {
					wasMoving = true;
				}
			}
		}
		return wasMoving;
	}
}
