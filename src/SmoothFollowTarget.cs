using UnityEngine;

public class SmoothFollowTarget : MonoBehaviour {

	public Transform target;
	public float height=1;
	
	void Update () {
			Vector3 vec;
			vec = target.position;
			// Height scales the target's y rather than adding an offset, so a height of 2 with
			// target y 3 gives 6.
			Vector3 pos = new Vector3(vec.x, target.position.y*height, target.position.z);
			transform.position = pos;
	}
}
