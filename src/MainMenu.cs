/*
 * Runs the main menu and keeps one of its six panels shown at a time. It picks the first panel
 * from static flags that survive scene loads, keeps the chosen tram in PlayerPrefs, and starts a
 * level by way of the Loading scene.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public static MainMenu _instance;
	public static bool canClick = true;
	public static int selectedLevel;
	public static bool fromLevelComplete;
	public static bool fromLevelFailed;
	public GameObject menuPanel;
	public GameObject levelSelectionPanel;
	public GameObject tramSelectionPanel;
	public GameObject storePanel;
	public GameObject levelCompletePanel;
	public GameObject levelFailedPanel;
	public AudioSource buttonSound;

	void Awake () {
		_instance = this;
	}

	void Start () {
		// fromLevelComplete is checked first, so if both flags are set the complete panel wins.
		if(fromLevelComplete)
		{
			ShowPanel (levelCompletePanel);
		}
		else if(fromLevelFailed)
		{
			ShowPanel (levelFailedPanel);
		}
		else
		{
			ShowMenu ();
		}
	}

	void ShowPanel(GameObject panel)
	{
		foreach (GameObject go in new GameObject[] {menuPanel, levelSelectionPanel, tramSelectionPanel, storePanel, levelCompletePanel, levelFailedPanel}) 
		{
			// Only the panel passed in stays active, so passing null hides all six.
			go.SetActive (go == panel);
		}
	}

	public void ShowMenu()
	{
		ShowPanel (menuPanel);
	}

	public void ShowLevelSelection()
	{
		ShowPanel (levelSelectionPanel);
	}

	public void ShowTramSelection()
	{
		ShowPanel (tramSelectionPanel);
	}

	public void ShowStore()
	{
		ShowPanel (storePanel);
	}

	public void SelectLevel(int level)
	{
		// Levels above the unlocked count stay locked; with none saved, only level 1 is open.
		if(level <= PlayerPrefs.GetInt ("unlockedLevels", 1))
		{
			selectedLevel = level;
			ReplayLevel ();
		}
	}

	public void ReplayLevel()
	{
		// Level 3 gives "Level3", which the Loading scene then loads on its Start.
		Loading.nextlevel = "Level" + selectedLevel;
		Application.LoadLevel ("Loading");
	}

	public void SelectTram(int tram)
	{
		PlayerPrefs.SetInt ("currentTram", tram);
	}

	public void PlayBtnSound()
	{
		// Plays when musicKey is 0, which includes a key that was never saved.
		if(PlayerPrefs.GetInt("musicKey") == 0)
		{
			buttonSound.Play ();
		}
	}
}
