/*
 * Animates four cubes through a repeating twelve-stage dance. In each stage one diagonal pair
 * slides toward each other, or both pairs move in opposite depth directions, at shiftSpeed units
 * per second until they have travelled one cube width. When a step would overshoot, the cubes snap
 * to exact targets, UpdateLastPositions saves those poses as the base for the next stage, and
 * stage advances. Stage 11 restores every start position and wraps to stage 0. Leaving stage 0
 * also starts UpdateColors, which fades all four cubes to black and sometimes tints one of them.
 */
using UnityEngine;
using System.Collections;

public class BackgroundCluster : MonoBehaviour {

	public GameObject topLeft, topRight, bottomLeft, bottomRight;
	private Renderer topLeftRenderer, topRightRenderer, bottomLeftRenderer, bottomRightRenderer;
	/// <summary>
	/// Start positions anchor stage 0, the first depth moves and the final reset. Last positions
	/// are the snapped poses from the end of the previous stage, which later stages offset by one
	/// cube width.
	/// </summary>
	private Vector3 tLStartPosition, tRStartPosition, bLStartPosition, bRStartPosition, tLLastPosition, tRLastPosition, bLLastPosition, bRLastPosition;
	/// <summary>
	/// Current animation stage, 0 through 11, raised by one each time a stage snaps to its target.
	/// </summary>
	private int stage;
	/// <summary>
	/// One cube width, read from topLeft's x scale and used as the travel distance for all four
	/// cubes.
	/// </summary>
	private float cubeSize;
	/// <summary>
	/// Units per second, scaled by Time.deltaTime; with a cube width of 1 each stage lasts about 1
	/// / 5 = 0.2 s.
	/// </summary>
	private const float shiftSpeed = 5;

	// Use this for initialization
	void Start () {
		stage = 0;
		cubeSize = topLeft.transform.localScale.x;
		tLStartPosition = topLeft.transform.localPosition;
		tRStartPosition = topRight.transform.localPosition;
		bLStartPosition = bottomLeft.transform.localPosition;
		bRStartPosition = bottomRight.transform.localPosition;
		topLeftRenderer = topLeft.GetComponent<Renderer> ();
		topRightRenderer = topRight.GetComponent<Renderer> ();
		bottomLeftRenderer = bottomLeft.GetComponent<Renderer> ();
		bottomRightRenderer = bottomRight.GetComponent<Renderer> ();
		// Last positions begin equal to the start positions.
		UpdateLastPositions ();
	}

	/// <summary>
	/// Scratch vectors for this frame's candidate positions; each stage overwrites only the ones it
	/// uses.
	/// </summary>
	Vector3 nextPosition1, nextPosition2, nextPosition3, nextPosition4;
	
	void Update () {
		switch (stage) {
		case 0:
			// Stage 0 moves topLeft right and bottomRight left; at 60 fps each frame moves 5 / 60
			// ≈ 0.083 units.
			nextPosition1 = topLeft.transform.localPosition + Vector3.right * Time.deltaTime * shiftSpeed;
			nextPosition2 = bottomRight.transform.localPosition + Vector3.left * Time.deltaTime * shiftSpeed;
			// The step is taken only while it stays short of one width. Otherwise the else branch
			// snaps to the exact target, so frame-time drift does not carry into the next stage.
			if (nextPosition1.x < tLStartPosition.x + cubeSize) {
				topLeft.transform.localPosition = nextPosition1;
				bottomRight.transform.localPosition = nextPosition2;
			} else {
				// Targets come from the start positions, so stage 0 lands in the same place on
				// every cycle.
				topLeft.transform.localPosition = tLStartPosition + Vector3.right * cubeSize;
				bottomRight.transform.localPosition = bRStartPosition + Vector3.left * cubeSize;
				UpdateLastPositions();
				// The fade runs as a coroutine beside the later stages and starts once per cycle.
				StartCoroutine(UpdateColors());
				stage++;
			}
			break;
		case 1:
			// Stage 1 moves topLeft down and bottomRight up.
			nextPosition1 = topLeft.transform.localPosition + Vector3.down * Time.deltaTime * shiftSpeed;
			nextPosition2 = bottomRight.transform.localPosition + Vector3.up * Time.deltaTime * shiftSpeed;
			if (nextPosition1.y > tLStartPosition.y - cubeSize) {
				topLeft.transform.localPosition = nextPosition1;
				bottomRight.transform.localPosition = nextPosition2;
			} else {
				// Snapping from the pose saved at the end of stage 0 makes the move exactly one
				// width down.
				topLeft.transform.localPosition = tLLastPosition + Vector3.down * cubeSize;
				bottomRight.transform.localPosition = bRLastPosition + Vector3.up * cubeSize;
				UpdateLastPositions();
				stage++;
			}
			break;
		case 2:
			// Stage 2 moves topLeft and bottomRight forward in z while bottomLeft and topRight
			// move back.
			nextPosition1 = topLeft.transform.localPosition + Vector3.forward * Time.deltaTime * shiftSpeed;
			nextPosition2 = bottomRight.transform.localPosition + Vector3.forward * Time.deltaTime * shiftSpeed;
			nextPosition3 = bottomLeft.transform.localPosition + Vector3.back * Time.deltaTime * shiftSpeed;
			nextPosition4 = topRight.transform.localPosition + Vector3.back * Time.deltaTime * shiftSpeed;
			// Only topLeft's z is tested; the other three cubes move in lockstep and snap
			// together.
			if (nextPosition1.z < tLStartPosition.z + cubeSize) {
				topLeft.transform.localPosition = nextPosition1;
				bottomRight.transform.localPosition = nextPosition2;
				bottomLeft.transform.localPosition = nextPosition3;
				topRight.transform.localPosition = nextPosition4;
			} else {
				topLeft.transform.localPosition = tLLastPosition + Vector3.forward * cubeSize;
				bottomRight.transform.localPosition = bRLastPosition + Vector3.forward * cubeSize;
				// bottomLeft and topRight have not moved yet in this cycle, so their start
				// positions equal their last positions here.
				bottomLeft.transform.localPosition = bLStartPosition + Vector3.back * cubeSize;
				topRight.transform.localPosition = tRStartPosition + Vector3.back * cubeSize;
				UpdateLastPositions();
				stage++;
			}
			break;
		case 3:
			// Stage 3 moves bottomLeft up and topRight down.
			nextPosition1 = bottomLeft.transform.localPosition + Vector3.up * Time.deltaTime * shiftSpeed;
			nextPosition2 = topRight.transform.localPosition + Vector3.down * Time.deltaTime * shiftSpeed;
			if (nextPosition1.y < bLStartPosition.y + cubeSize) {
				bottomLeft.transform.localPosition = nextPosition1;
				topRight.transform.localPosition = nextPosition2;
			} else {
				bottomLeft.transform.localPosition = bLLastPosition + Vector3.up * cubeSize;
				topRight.transform.localPosition = tRLastPosition + Vector3.down * cubeSize;
				UpdateLastPositions();
				stage++;
			}
			break;
		case 4:
			// Stage 4 moves bottomLeft right and topRight left.
			nextPosition1 = bottomLeft.transform.localPosition + Vector3.right * Time.deltaTime * shiftSpeed;
			nextPosition2 = topRight.transform.localPosition + Vector3.left * Time.deltaTime * shiftSpeed;
			if (nextPosition1.x < bLStartPosition.x + cubeSize) {
				bottomLeft.transform.localPosition = nextPosition1;
				topRight.transform.localPosition = nextPosition2;
			} else {
				bottomLeft.transform.localPosition = bLLastPosition + Vector3.right * cubeSize;
				topRight.transform.localPosition = tRLastPosition + Vector3.left * cubeSize;
				UpdateLastPositions();
				stage++;
			}
			break;
		case 5:
			// Stage 5 reverses the depth move: bottomLeft and topRight go forward, while topLeft
			// and bottomRight go back.
			nextPosition1 = bottomLeft.transform.localPosition + Vector3.forward * Time.deltaTime * shiftSpeed;
			nextPosition2 = topRight.transform.localPosition + Vector3.forward * Time.deltaTime * shiftSpeed;
			nextPosition3 = topLeft.transform.localPosition + Vector3.back * Time.deltaTime * shiftSpeed;
			nextPosition4 = bottomRight.transform.localPosition + Vector3.back * Time.deltaTime * shiftSpeed;
			// Stage 2 left bottomLeft one width behind its start z, so moving until it reaches
			// that start z covers exactly one width.
			if (nextPosition1.z < bLStartPosition.z) {
				bottomLeft.transform.localPosition = nextPosition1;
				topRight.transform.localPosition = nextPosition2;
				topLeft.transform.localPosition = nextPosition3;
				bottomRight.transform.localPosition = nextPosition4;
			} else {
				bottomLeft.transform.localPosition = bLLastPosition + Vector3.forward * cubeSize;
				topRight.transform.localPosition = tRLastPosition + Vector3.forward * cubeSize;
				topLeft.transform.localPosition = tLLastPosition + Vector3.back * cubeSize;
				bottomRight.transform.localPosition = bRLastPosition + Vector3.back * cubeSize;
				UpdateLastPositions();
				stage++;
			}
			break;
		case 6:
			// Stage 6 moves topLeft left and bottomRight right. Here the test follows bottomRight
			// against its last x.
			nextPosition1 = topLeft.transform.localPosition + Vector3.left * Time.deltaTime * shiftSpeed;
			nextPosition2 = bottomRight.transform.localPosition + Vector3.right * Time.deltaTime * shiftSpeed;
			if (nextPosition2.x < bRLastPosition.x + cubeSize) {
				topLeft.transform.localPosition = nextPosition1;
				bottomRight.transform.localPosition = nextPosition2;
			} else {
				topLeft.transform.localPosition = tLLastPosition + Vector3.left * cubeSize;
				bottomRight.transform.localPosition = bRLastPosition + Vector3.right * cubeSize;
				UpdateLastPositions();
				stage++;
			}
			break;
		case 7:
			// Stage 7 moves topLeft up and bottomRight down. The test follows bottomRight's y.
			nextPosition1 = topLeft.transform.localPosition + Vector3.up * Time.deltaTime * shiftSpeed;
			nextPosition2 = bottomRight.transform.localPosition + Vector3.down * Time.deltaTime * shiftSpeed;
			if (nextPosition2.y > bRLastPosition.y - cubeSize) {
				topLeft.transform.localPosition = nextPosition1;
				bottomRight.transform.localPosition = nextPosition2;
			} else {
				topLeft.transform.localPosition = tLLastPosition + Vector3.up * cubeSize;
				bottomRight.transform.localPosition = bRLastPosition + Vector3.down * cubeSize;
				UpdateLastPositions();
				stage++;
			}
			break;
		case 8:
			// Stage 8 repeats the depth swap of stage 2. bottomLeft and topRight now snap from
			// their last positions because they have moved since the start.
			nextPosition1 = topLeft.transform.localPosition + Vector3.forward * Time.deltaTime * shiftSpeed;
			nextPosition2 = bottomRight.transform.localPosition + Vector3.forward * Time.deltaTime * shiftSpeed;
			nextPosition3 = bottomLeft.transform.localPosition + Vector3.back * Time.deltaTime * shiftSpeed;
			nextPosition4 = topRight.transform.localPosition + Vector3.back * Time.deltaTime * shiftSpeed;
			if (nextPosition1.z < tLStartPosition.z + cubeSize) {
				topLeft.transform.localPosition = nextPosition1;
				bottomRight.transform.localPosition = nextPosition2;
				bottomLeft.transform.localPosition = nextPosition3;
				topRight.transform.localPosition = nextPosition4;
			} else {
				topLeft.transform.localPosition = tLLastPosition + Vector3.forward * cubeSize;
				bottomRight.transform.localPosition = bRLastPosition + Vector3.forward * cubeSize;
				bottomLeft.transform.localPosition = bLLastPosition + Vector3.back * cubeSize;
				topRight.transform.localPosition = tRLastPosition + Vector3.back * cubeSize;
				UpdateLastPositions();
				stage++;
			}
			break;
		case 9:
			// Stage 9 moves bottomLeft down and topRight up.
			nextPosition1 = bottomLeft.transform.localPosition + Vector3.down * Time.deltaTime * shiftSpeed;
			nextPosition2 = topRight.transform.localPosition + Vector3.up * Time.deltaTime * shiftSpeed;
			if (nextPosition1.y > bLLastPosition.y - cubeSize) {
				bottomLeft.transform.localPosition = nextPosition1;
				topRight.transform.localPosition = nextPosition2;
			} else {
				bottomLeft.transform.localPosition = bLLastPosition + Vector3.down * cubeSize;
				topRight.transform.localPosition = tRLastPosition + Vector3.up * cubeSize;
				UpdateLastPositions();
				stage++;
			}
			break;
		case 10:
			// Stage 10 moves bottomLeft left and topRight right.
			nextPosition1 = bottomLeft.transform.localPosition + Vector3.left * Time.deltaTime * shiftSpeed;
			nextPosition2 = topRight.transform.localPosition + Vector3.right * Time.deltaTime * shiftSpeed;
			if (nextPosition1.x > bLLastPosition.x - cubeSize) {
				bottomLeft.transform.localPosition = nextPosition1;
				topRight.transform.localPosition = nextPosition2;
			} else {
				bottomLeft.transform.localPosition = bLLastPosition + Vector3.left * cubeSize;
				topRight.transform.localPosition = tRLastPosition + Vector3.right * cubeSize;
				UpdateLastPositions();
				stage++;
			}
			break;
		case 11:
			// Stage 11 undoes stage 8's depth offset.
			nextPosition1 = bottomLeft.transform.localPosition + Vector3.forward * Time.deltaTime * shiftSpeed;
			nextPosition2 = topRight.transform.localPosition + Vector3.forward * Time.deltaTime * shiftSpeed;
			nextPosition3 = topLeft.transform.localPosition + Vector3.back * Time.deltaTime * shiftSpeed;
			nextPosition4 = bottomRight.transform.localPosition + Vector3.back * Time.deltaTime * shiftSpeed;
			// The test uses the current z, not the candidate one, so the cubes may move one frame
			// past the start z before the else branch snaps them.
			if (bottomLeft.transform.localPosition.z < bLStartPosition.z) {
				bottomLeft.transform.localPosition = nextPosition1;
				topRight.transform.localPosition = nextPosition2;
				topLeft.transform.localPosition = nextPosition3;
				bottomRight.transform.localPosition = nextPosition4;
			} else {
				// All four start poses are restored exactly, which discards any rounding from the
				// cycle before wrapping to stage 0.
				bottomLeft.transform.localPosition = bLStartPosition;
				topRight.transform.localPosition = tRStartPosition;
				topLeft.transform.localPosition = tLStartPosition;
				bottomRight.transform.localPosition = bRStartPosition;
				UpdateLastPositions();
				stage = 0;
			}
			break;
		}
	}

	/// <summary>
	/// Saves every cube's current local position. It is called after each snap, so the next stage
	/// measures its move from the snapped pose.
	/// </summary>
	void UpdateLastPositions () {
		tLLastPosition = topLeft.transform.localPosition;
		bRLastPosition = bottomRight.transform.localPosition;
		bLLastPosition = bottomLeft.transform.localPosition;
		tRLastPosition = topRight.transform.localPosition;
	}

	/// <summary>
	/// Steps t by 0.1 every 0.05 s to lerp each cube from its current colour to black. Color.Lerp
	/// clamps t at 1, so a last step just past 1 stays black. Afterwards it may fade one cube up to
	/// a palette colour.
	/// </summary>
	IEnumerator UpdateColors () {
		// Colours are captured once, so every step lerps from the original colour rather than
		// compounding.
		Color tlColor = topLeftRenderer.material.color;
		Color trColor = topRightRenderer.material.color;
		Color blColor = bottomLeftRenderer.material.color;
		Color brColor = bottomRightRenderer.material.color;
		for (float f = 0; f <= 1.1f; f += 0.1f) {
			topLeftRenderer.material.color = Color.Lerp(tlColor, Color.black, f); 
			topRightRenderer.material.color = Color.Lerp(trColor, Color.black, f); 
			bottomLeftRenderer.material.color = Color.Lerp(blColor, Color.black, f); 
			bottomRightRenderer.material.color = Color.Lerp(brColor, Color.black, f); 
			yield return new WaitForSeconds(0.05f);
		}

		// Only about one call in five recolours a cube; otherwise all four stay black.
		float clusterValue = Random.value;
		if (clusterValue < 0.2f) {
			float rendererValue = Random.value;
			Renderer renderer;
			// Quarter ranges of a second random value give each cube an equal chance.
			if (rendererValue < 0.25f) {
				renderer = topLeftRenderer;
			} else if (rendererValue < 0.5f) {
				renderer = topRightRenderer;
			} else if (rendererValue < 0.75f) {
				renderer = bottomLeftRenderer;
			} else {
				renderer = bottomRightRenderer;
			}
			// Random.value times 100, taken modulo the palette length, picks the colour. For
			// example, 0.37 with 8 colours gives 37 % 8 = 5. The palette needs at least one
			// colour.
			uint index = (uint)((Random.value * 100f) % ColorPalette.colorPalette.colors.Length);
			Color c = ColorPalette.colorPalette.colors[index];
			for (float f = 0; f <= 1.1f; f+= 0.1f) {
				// Fades the chosen cube from black up to the picked colour, using the same step
				// timing.
				renderer.material.color = Color.Lerp(Color.black, c, f); 
				yield return new WaitForSeconds(0.05f);
			}
		}
	}
}
