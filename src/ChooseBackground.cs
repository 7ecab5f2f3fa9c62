using UnityEngine;

public class ChooseBackground : MonoBehaviour {
	public static bool backgroundsEnabled = false;

	// Use this for initialization
	void Start () {
		// -1 turns backgrounds off, leaving all children inactive.
		if (PlayerPrefs.GetInt ("backgroundsEnabled") == -1) {
			return;
		}

		Transform[] backgroundTransforms = new Transform[transform.childCount];
		for (int i = 0; i < transform.childCount; i++) {
			backgroundTransforms[i] = transform.GetChild(i);
		}

		// Rounding gives the first and last child half the chance of the others; a parent with no
		// children fails here.
		int randIndex = Mathf.RoundToInt (Random.value * (backgroundTransforms.Length - 1));

		backgroundTransforms[randIndex].gameObject.SetActive(true);
	}
}
