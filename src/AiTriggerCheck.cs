/*
 * Shows the linked AI tram object when ActivateAiTram is called.
 */
using UnityEngine;

public class AiTriggerCheck : MonoBehaviour {

	public GameObject aiTram;

	public void ActivateAiTram()
	{
		aiTram.SetActive (true);
	}
}
