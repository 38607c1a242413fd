/*
 * Moves this object onto the target every frame, scaling only the y coordinate by height.
 */
using UnityEngine;

public class SmoothFollowTarget : MonoBehaviour {

	public Transform target;
	public float height=1;
	
	void Update () {
			transform.position = new Vector3(target.position.x, target.position.y*height, target.position.z);
	}
}
