/*
 * When an object named "joint" that has a FixedJoint enters this trigger, sets that joint's break
 * torque and break force to breakTorque.
 */
using UnityEngine;

public class CartPhysicChanger : MonoBehaviour {
	public int breakTorque;
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "joint")
		{
			if(other.gameObject.GetComponent<FixedJoint>())
			{
				other.GetComponent<FixedJoint>().breakTorque = breakTorque;
				other.GetComponent<FixedJoint>().breakForce = breakTorque;
			}
		}
	}
}
