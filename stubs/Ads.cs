// Stand-in for the ad SDK: its config and plus-buttons objects log what they are asked to do, and
// GameConfigs2015 keeps the flags that open a Play Games screen after sign-in.
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;
	public static string INGAME_page = "INGAME";
	public static bool ForMobile;

	void Awake() { mee = this; }

	public void runActions(string page, int count) { Debug.Log("ad action " + page + " " + count); }
}

public class PlusButtonsAPIExample : MonoBehaviour
{
	public static PlusButtonsAPIExample mee;

	void Awake() { mee = this; }

	public void HideButtons() { Debug.Log("ad buttons hidden"); }
}

public static class GameConfigs2015
{
	public static bool ShowAchievementsOnSignIn, ShowLeaderBoardsOnSignIn, ShowSavedGamessOnSignIn;
}
