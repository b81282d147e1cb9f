/*
 * Removes its own component as soon as Start runs and leaves the GameObject otherwise untouched.
 */
using UnityEngine;

public class SetResolution : MonoBehaviour {

	void Start() {
		Destroy(this);
	}
}
