/*
 * Routes UI button presses to menu actions: a button calls CheckButtonEvent with its name, which
 * plays the click sound and then, at once or after a 0.3 s delay, runs ButtonClickEvents to match
 * that name against the known buttons and call the matching MainMenu method.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasEvents : MonoBehaviour {

	public bool buttonPressEffect;
	/// <summary>
	/// Holds the pressed button's name between CheckButtonEvent and ButtonClickEvents, because the
	/// delayed Invoke call cannot carry an argument.
	/// </summary>
	string currentButtonName;


	void Start () {
	
	}

	void ButtonClickEvents()
	{
		if(currentButtonName == "playButton")
		{
			//load level selection
			MainMenu._instance.ShowLevelSelection ();
			if(gameConfigs.mee)
			{
				PlusButtonsAPIExample.mee.HideButtons();
			}
		}
		if(currentButtonName == "lbBtn")
		{
			print ("lb button pressed");
		}

		if(currentButtonName == "levelSelectionBtn")
		{
			//load level selection
			MainMenu._instance.ShowLevelSelection ();
		}

		if(currentButtonName == "backToMenu")
		{
		   MainMenu._instance.ShowMenu ();
		}
		
		if(currentButtonName == "tramSelectionBtn")
		{
			MainMenu._instance.ShowTramSelection ();
		}

		if(currentButtonName == "tsBackBtn")
		{
			MainMenu._instance.ShowMenu ();
		}
		
		if(currentButtonName == "addCoinsBtn")
		{
			MainMenu._instance.ShowStore();
		}

		if(currentButtonName == "retry")
		{
			Application.LoadLevel ("Loading");
			// The Loading scene reads this static name; with selectedLevel 3 it becomes "Level3".
			Loading.nextlevel="Level"+MainMenu.selectedLevel;
		}

		if(currentButtonName == "nextBtn")
		{
			//load level selection
			MainMenu._instance.ShowLevelSelection ();
		}

		if(currentButtonName == "replayBtn")
		{
			MainMenu._instance.ReplayLevel();
		}
	}

	public void CheckButtonEvent(string buttonName)
	{
		if(MainMenu.canClick)
		{
			currentButtonName = buttonName;
			MainMenu._instance.PlayBtnSound ();
			if(buttonPressEffect)
			{
				// Invoke finds the method by its string name, so renaming ButtonClickEvents breaks
				// the delayed path.
				Invoke ("ButtonClickEvents",0.3f);
			}
			else
			{
				ButtonClickEvents ();
			}
		}
	}


}
