/*
 * Moves a character along a waypoint list with a CharacterController, turning smoothly toward each
 * point and pausing pauseDuration seconds there; without loop it stops after the last point, plays
 * Idle and two seconds later a randomly chosen left or right animation. CartTriggerCheck turns
 * this component on and off at stations.
 */
using UnityEngine;

public class CharactersAi : MonoBehaviour {
	
	public Transform[] waypoint;
	public float patrolSpeed = 3;
	public float pauseDuration;
	public bool loop = true;
	public float dampingLook = 6;	
	float curTime;
	
	int currentWaypoint;
	
	CharacterController character;
	Animator characterAnimator;
	bool isMoving;
	int randomNum;
	void Start () 
	{
		characterAnimator= GetComponent<Animator>();
		character = GetComponent<CharacterController> ();
		isMoving = true;
		Invoke ("WalkCharacter",0.1F);
	}

	void WalkCharacter()
	{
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
		if(!loop && currentWaypoint >= waypoint.Length && isMoving)
		{
			isMoving = false;
			print ("done patrol");
			characterAnimator.SetTrigger("Idle");
			Invoke("StartAnimation",2);
		}
	}

	void StartAnimation()
	{
		// Random.Range with ints excludes the upper bound, so this yields 0 or 1 and each side is
		// equally likely.
		randomNum = Random.Range(0,2);
		if(randomNum == 1)
		{
			characterAnimator.SetTrigger("leftAnimations");
		}
		else
		{
			characterAnimator.SetTrigger("rightAnimations");
		}
	}
	
	void patrol()
	{
		Vector3 newp = waypoint [currentWaypoint].position;
		// Flattening the target to the character's own height keeps the 0.5 arrival check and the
		// look rotation horizontal.
		newp.y = transform.position.y;
		Vector3 relativePos = newp - transform.position;
		
		if (relativePos.magnitude < 0.5f) 
		{
			if(curTime == 0)
			{
				curTime = Time.time;
			}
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
		if(col.gameObject.tag == "tramModel")
		{
			// Moving the parent under the tram's grandparent makes the character ride along with
			// the tram.
			gameObject.transform.parent.parent = col.transform.parent.parent;
		}

		if(col.gameObject.name == "charAnimStart")
		{
			print ("other object is "+col.gameObject.name);
		}
	}
}
