/*
 * Tilts the camera around rotatePoint about the world x axis from one-finger vertical drags on the
 * left half of the screen, then re-aims it at focusPoint. Nothing moves while the game is paused.
 * totalRotationAmount keeps adding turned amounts until it reaches 202.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	
	private float rotateAmount;
	public float totalRotationAmount;
	private const float turnSpeed = 0.5f;
	private const float keyboardReadSpeed = 4f;
	private const float touchReadSpeed = 700f;
	public Transform focusPoint, rotatePoint;

	private Rect leftScreen;

	private Vector2 lastTouchPosition;

	// Use this for initialization
	void Start () {
		leftScreen = new Rect (0, 0, Screen.width / 2, Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
		if (GameState.paused) {
			return;
		}

		rotateAmount = 0f;
		if (Input.touchCount == 1) {
			if (leftScreen.Contains(Input.touches[0].position) && lastTouchPosition != Vector2.zero) {
				// A drag is measured as a fraction of screen height. For example, 100 px on a 1000
				// px screen gives 70, which turnSpeed halves to a 35-degree turn.
				rotateAmount = (Input.touches[0].position.y - lastTouchPosition.y) / Screen.height * touchReadSpeed;
			}
			lastTouchPosition = Input.touches[0].position;
		} else if (Input.touchCount == 0) {
			// A zero position marks that there is no previous touch, so the next touch does not
			// cause a jump.
			lastTouchPosition = Vector2.zero;
		}

		transform.RotateAround (rotatePoint.position,
		                        Vector3.right, -rotateAmount * turnSpeed);
		transform.LookAt (focusPoint, Vector3.up);
		if (totalRotationAmount < 202) {
			totalRotationAmount += Mathf.Abs(rotateAmount);
		}
	}
}
