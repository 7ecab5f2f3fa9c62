/*
 * Registers itself in the shared mimic list at start; PlayerMovement slides its slider alongside
 * the player.
 */
using UnityEngine;

public class Mimic : MonoBehaviour {

    public Slider slider;
    
	void Start () {
	    GameObjectsManager.mimics.Add(this);
	}
}
