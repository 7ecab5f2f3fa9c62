using UnityEngine;

public class ChooseBackground : MonoBehaviour {
	public static bool backgroundsEnabled = false;

	// Use this for initialization
	void Start () {
		// -1 turns backgrounds off, leaving all children inactive.
		if (PlayerPrefs.GetInt (Options.backgroundKey) == -1) {
			return;
		}

		Transform[] backgroundTransforms = new Transform[transform.childCount];
		for (int i = 0; i < transform.childCount; i++) {
			backgroundTransforms[i] = transform.GetChild(i);
		}

		// Each child is equally likely; a parent with no children fails here.
		int randIndex = Random.Range (0, backgroundTransforms.Length);

		backgroundTransforms[randIndex].gameObject.SetActive(true);
	}
}
