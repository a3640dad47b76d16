/*
 * Holds no state and does nothing: Start and Update are empty.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	
	void Start () {

	}

	void Update() {


	}

}
