/*
 * Loads the scene that MainMenu.ReplayLevel stored in nextlevel.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	public static string nextlevel;

	void Start () {
		Application.LoadLevel (nextlevel);
	}
}
