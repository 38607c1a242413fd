/*
 * Opens or closes each door in its doors array, in array order.
 */
using UnityEngine;

public class TramModel : MonoBehaviour {

	public DoorScript[] doors;

	public void OpenDoors()
	{
		foreach (DoorScript door in doors) 
		{
			door.OpenDoor ();
		}
	}

	public void CloseDoors()
	{
		foreach (DoorScript door in doors) 
		{
			door.CloseDoor ();
		}
	}
}
