using UnityEngine;
using ZenFulcrum.Track;

public class UiController : MonoBehaviour {

	public GameObject takeLeftObj;
	public GameObject TakeRightObj;
	public GameObject aiPopUp;
	public GameObject turningPopUp;

	public void ClosePopUp(GameObject popUp)
	{
		// The prompts pause play with Time.timeScale 0; closing one resumes it.
		popUp.SetActive (false);
		Time.timeScale = 1;
		GameManager.gameIsActive = true;
	}
}
