/*
 * Slides the door along local z: Start records the starting local position and opens at once,
 * OpenDoor moves to zPos in 0.5 s, and CloseDoor returns to the recorded z in 1 s.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {
	Vector3 pos;
	public float xPos;
	public float yPos;
	public float zPos;
	
	
	// Use this for initialization
	void Start ()
	{
		pos = transform.localPosition;
		OpenDoor();
	}

	public void OpenDoor()
	{
		// The sound plays only when a doorOpen object exists and musicKey is 0.
		if(GameObject.Find("doorOpen") && PlayerPrefs.GetInt("musicKey") == 0)
		{
			GameObject.Find("doorOpen").GetComponent<AudioSource>().Play();
		}

		iTween.MoveTo(gameObject, iTween.Hash("z", zPos, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
	}


	public void CloseDoor()
	{
		if(GameObject.Find("doorClose") && PlayerPrefs.GetInt("musicKey") == 0)
		{
			GameObject.Find("doorClose").GetComponent<AudioSource>().Play();
		}

		iTween.MoveTo(gameObject, iTween.Hash("z", pos.z, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
	}
}
