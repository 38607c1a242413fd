/*
 * On a collision with an object named AiCart, flags the level as failed, stops every cart found at
 * Start, makes them heavy and throws them apart, then calls GameManager.LevelFailed, which loads
 * the Menu scene.
 */
using UnityEngine;

namespace ZenFulcrum.Track
{
	public class CartCollisionCheck : MonoBehaviour
	{
		TrackCart[] allCarts;
		void Start () 
		{
			// Only carts present at Start are cached; carts added later are not affected.
			allCarts = GameObject.FindObjectsOfType (typeof(TrackCart)) as TrackCart[];
		}
		
		void Update () {
		
		}

		void OnCollisionEnter(Collision collision)
		{
			print ("name of collistion "+collision.gameObject.name);
			if(collision.gameObject.name == "AiCart")
			{

				GameManager._instance.isLevelFailed = true;
				foreach (TrackCart item in allCarts) 
				{
					item.enabled = false;	
					item.gameObject.GetComponent<Rigidbody>().mass = 100;
					item.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationZ;
					item.gameObject.GetComponent<Rigidbody>().AddExplosionForce(2F, collision.gameObject.transform.position, 20, 20.0F);
					item.gameObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;	
				}
				GameManager._instance.LevelFailed ();
			}
		}
	}
}
