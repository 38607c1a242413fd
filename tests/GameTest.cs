using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;
using ZenFulcrum.Track;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Resets what the engine stand-in keeps between tests and drives the game as the start does.</summary>
public abstract class GameTest
{
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		MainMenu.canClick = true;
		MainMenu.fromLevelComplete = MainMenu.fromLevelFailed = false;
		MainMenu.selectedLevel = 0;
		GameManager.gameIsActive = false;
		GSConfig.isSignG = false;
		GSConfig.objCollectList = new int[18];
		PlayGameServices.signedIn = false;
		gameConfigs.ForMobile = false;
		Console.SetOut(output);
	}

	protected string Printed { get { return output.ToString(); } }
	protected int TimesPrinted(string text) { return Printed.Split(text).Length - 1; }
	protected static void Run(params string[] lines) { foreach (string line in lines) Program.Run(line); }
	protected static GameObject Find(string name) { return Program.Find(name); }
	protected static bool Shown(string name) { return Find(name).activeInHierarchy; }
	protected static float Brakes { get { return Find("track").GetComponent<Track>().brakes.targetSpeed; } }

	/// <summary>Plays the level from the menu through its intro, until the player drives.</summary>
	protected static void StartLevel(int level)
	{
		Program.Open("Menu");
		Run("click level" + level, "wait 8");
	}
}
