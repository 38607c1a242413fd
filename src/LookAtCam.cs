/*
 * Turns this object to face the target's position every frame.
 */
using UnityEngine;

public class LookAtCam : MonoBehaviour {

	public Transform target;

	void Update () {
		transform.LookAt (target);
	}
}
