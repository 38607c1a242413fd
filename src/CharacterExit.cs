/*
 * Walks a character off along its waypoints and then destroys it: Start moves its parent under the
 * StationCharParent object, turns off CharactersAi and starts the walk animation, and each Update
 * steps toward the current waypoint, pausing pauseDuration seconds at each before moving on.
 */
using UnityEngine;

public class CharacterExit : MonoBehaviour {
	
	public Transform[] waypoint;
	public float patrolSpeed = 3;
	public float pauseDuration;
	public bool loop = true;
	public float dampingLook = 6;	
	/// <summary>
	/// Time the character arrived at the current waypoint; 0 means it has not arrived yet.
	/// </summary>
	float curTime;
	
	int currentWaypoint;
	
	CharacterController character;
	Animator characterAnimator;

	bool isMoving;
	
	void Start () 
	{
		characterAnimator = GetComponent<Animator> ();
		character = GetComponent<CharacterController> ();
		isMoving = true;
		gameObject.transform.parent.parent = GameObject.FindGameObjectWithTag("StationCharParent").transform;
		GetComponent<CharactersAi>().enabled = false;
		characterAnimator.SetTrigger("Walk");
	}

	void Update () 
	{

		if (currentWaypoint < waypoint.Length) 
		{
			patrol ();
		}
		 
		else if (loop) 
		{
			currentWaypoint = 0;
		}
		// Without loop, going past the last waypoint removes the character, and isMoving keeps
		// this step from repeating.
		if(!loop && currentWaypoint >= waypoint.Length && isMoving)
		{
			isMoving = false;
			print ("done patrol");
			Destroy (gameObject);
		}
	}
	
	void patrol()
	{
		Vector3 newp = waypoint [currentWaypoint].position;
		newp.y = transform.position.y;
		Vector3 relativePos = newp - transform.position;
		
		if (relativePos.magnitude < 0.5f) 
		{
			if(curTime == 0)
			{
				curTime = Time.time;
			}
			// For example, arriving at Time.time 10 with pauseDuration 2 moves on to the next
			// waypoint once Time.time reaches 12.
			if(Time.time - curTime >= pauseDuration)
			{
				currentWaypoint +=1;
				curTime = 0;
			}
			
		}
		else
		{
			Quaternion tRot = Quaternion.LookRotation (newp - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, tRot, Time.deltaTime * dampingLook);
			
			
			Vector3 forward = relativePos.normalized;
			
			character.Move(forward * patrolSpeed * Time.deltaTime);
		}
		
	}
	
	void OnTriggerEnter(Collider col)
	{
	
	}
}
