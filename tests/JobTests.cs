/*
 * Exercises the game's menu, level and sign-in flows end to end through the shared GameTest
 * harness. Most tests open a scene with Program.Open or StartLevel and drive it with scripted Run
 * steps such as click, wait, enter and hit. They then check shown objects, printed output,
 * PlayerPrefs values and static game state. PlayerPrefs keys and static flags such as
 * MainMenu.canClick are set before a scene opens or between steps. Wait lengths are chosen to fall
 * just before or after a timed transition.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenFulcrum.Track;

/// <summary>
/// Every test here starts from Program.Open("Menu") and checks what buttons show, load or print.
/// </summary>
public class MenuTests : GameTest
{
	[Fact]
	public void ButtonsShowTheirPanelAfterThePressEffect()
	{
		Program.Open("Menu");
		// At 0.1 seconds the press effect is still running: the sound has played but the menu
		// panel is still up, and by 0.4 seconds the level selection panel has replaced it.
		Run("click playButton", "wait 0.1");
		Assert.Contains("sound buttonSound", Printed);
		Assert.True(Shown("menuPanel"));
		Run("wait 0.3");
		Assert.True(Shown("levelSelectionPanel"));
		Assert.False(Shown("menuPanel"));
		// Round trip through tram selection and back, then the lb button; the tram selection panel
		// is never expected to print as shown.
		Run("click tramSelectionBtn", "wait 0.1", "click backToMenu", "wait 0.5", "click lbBtn", "wait 0.5");
		Assert.True(Shown("menuPanel"));
		Assert.DoesNotContain("shown tramSelectionPanel", Printed);
		Assert.Contains("lb button pressed", Printed);
	}

	[Fact]
	public void NoClickWhileCanClickIsFalseAndNoSoundWithMusicOff()
	{
		Program.Open("Menu");
		// With canClick false the click must leave the menu panel in place even after half a
		// second.
		MainMenu.canClick = false;
		Run("click addCoinsBtn", "wait 0.5");
		Assert.True(Shown("menuPanel"));
		MainMenu.canClick = true;
		// musicKey set to 1 is expected to silence button sounds while the store panel still
		// opens.
		PlayerPrefs.SetInt("musicKey", 1);
		Run("click addCoinsBtn", "wait 0.5");
		Assert.True(Shown("storePanel"));
		Assert.DoesNotContain("sound", Printed);
	}

	[Fact]
	public void LevelButtonLoadsTheLevelThroughLoadingUnlessLocked()
	{
		Program.Open("Menu");
		Run("click level2", "wait 0.1");
		// Clicking level2 leaves the Menu scene loaded, while level1 goes through the Loading
		// scene to Level1.
		Assert.Equal("Menu", Application.loadedLevelName);
		Run("click level1", "wait 0.1");
		Assert.Equal(1, MainMenu.selectedLevel);
		Assert.Contains("scene Loading", Printed);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("retry")]
	[InlineData("replayBtn")]
	public void ResultPanelPlaysTheSameLevelAgain(string button)
	{
		// Three unlocked levels make level3 clickable; after returning to the menu, retry or
		// replay is expected to reload the last selected level, Level3.
		PlayerPrefs.SetInt("unlockedLevels", 3);
		Program.Open("Menu");
		Run("click level3", "wait 0.1");
		Program.Open("Menu");
		Run("click " + button, "wait 0.5");
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void ChosenTramIsTheOneShownInTheLevel()
	{
		Program.Open("Menu");
		Run("click tram1", "click level1", "wait 0.1");
		// Choosing tram1 before the level stores index 1 under currentTram, and the level shows
		// only that tram with its passengers.
		Assert.Equal(1, PlayerPrefs.GetInt("currentTram"));
		Assert.True(Shown("tram1") && Shown("passengers1"));
		Assert.False(Shown("tram0") || Shown("passengers0"));
	}

	[Fact]
	public void AdCallsRunOnlyWhenTheAdObjectsExist()
	{
		Program.Open("Menu");
		Run("click playButton", "wait 0.5", "click level1", "wait 0.5");
		Assert.Contains("ad buttons hidden", Printed);
		Assert.Contains("ad action INGAME 1", Printed);
		Program.Open("Menu");
		// The ads object is destroyed before play and again 0.04 seconds after the level click;
		// since the counts include the first pass, a count of 1 means this pass printed nothing.
		Object.Destroy(Find("ads"));
		Run("click playButton", "wait 0.5", "click level1", "wait 0.04");
		Object.Destroy(Find("ads"));
		Run("wait 0.5");
		Assert.Equal(1, TimesPrinted("ad buttons hidden"));
		Assert.Equal(1, TimesPrinted("ad action"));
	}
}

/// <summary>
/// Level flow tests: intro, station stops, parking, failures, prompts and the scene helpers.
/// </summary>
public class LevelTests : GameTest
{
	[Fact]
	public void LevelStartsAfterTheIntroCameraMove()
	{
		Program.Open("Menu");
		// Half a second in, the intro is still running: the HUD is hidden and RotationController
		// is off.
		Run("click level1", "wait 0.5");
		Assert.False(Shown("HUD"));
		Assert.False(Find("cameraRig").GetComponent<RotationController>().enabled);
		Assert.True(Shown("handAnimation"));
		Assert.Contains("sound doorOpen", Printed);
		// At 5.5 seconds the doors have closed but play has not begun; at 8 seconds the camera
		// sits at mainCameraPos and input is enabled.
		Run("wait 5");
		Assert.Contains("sound doorClose", Printed);
		Assert.False(GameManager.gameIsActive);
		Run("wait 2.5");
		Assert.Equal(Find("mainCameraPos").transform.position.ToString(), Find("camera").transform.position.ToString());
		Assert.True(Shown("HUD") && GameManager.gameIsActive);
		Assert.True(Find("cameraRig").GetComponent<InputControllerMobile>().enabled);
		Run("wait 2");
		Assert.Equal("00:03", Find("Timer").GetComponent<Text>().text);
	}

	[Fact]
	public void StationStopLetsPassengersOffAndOnThenResumes()
	{
		StartLevel(1);
		// Entering station1 releases the brakes without pausing play; station1Trigger is the one
		// that stops play and starts the passenger exchange.
		Run("enter station1");
		Assert.Equal(0, Brakes);
		Assert.True(GameManager.gameIsActive);
		Run("enter station1Trigger");
		Assert.False(GameManager.gameIsActive || Shown("HUD"));
		Assert.True(Find("pickPassenger").GetComponent<CharactersAi>().enabled);
		Run("wait 3.5");
		// After 3.5 seconds the camera is at parkCameraPos, the seated passenger is under
		// StationCharParent and the dropped passenger is gone.
		Assert.Equal(Find("parkCameraPos").transform.position.ToString(), Find("camera").transform.position.ToString());
		Assert.Equal("StationCharParent", Find("seat").transform.parent.name);
		Assert.Null(Find("dropPassenger"));
		Run("wait 1");
		Assert.False(Shown("middleStop1"));
		Assert.Equal(2, TimesPrinted("sound doorClose"));
		Run("wait 2");
		Assert.True(GameManager.gameIsActive && Shown("HUD"));
	}

	[Fact]
	public void ParkingCompletesTheLevelAndOpensTheNext()
	{
		// fromLevelFailed is set first to check that parking still completes the level.
		MainMenu.fromLevelFailed = true;
		StartLevel(1);
		Run("enter parkTrigger");
		Assert.Contains("parked", Printed);
		Assert.Equal(0, Brakes);
		Run("wait 3.2");
		// Completing level 1 is expected to store unlockedLevels as 2.
		Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.True(Shown("levelCompletePanel"));
		Run("click nextBtn", "wait 0.5", "click level2", "wait 0.1");
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void ReplayingAnEarlierLevelKeepsTheUnlockedCount()
	{
		// With 5 unlocked, finishing level 2 must not lower the stored count.
		PlayerPrefs.SetInt("unlockedLevels", 5);
		StartLevel(2);
		Run("enter parkTrigger", "wait 3.2");
		Assert.Equal(5, PlayerPrefs.GetInt("unlockedLevels"));
	}

	[Fact]
	public void HittingTheAiTramFailsTheLevel()
	{
		StartLevel(1);
		// A hit on Cart2 alone is only logged; the level fails once aiTriggerCheck has been
		// entered and AiCart is hit.
		Run("hit Cart2");
		Assert.Contains("name of collistion Cart2", Printed);
		Assert.False(GameManager._instance.isLevelFailed);
		Rigidbody[] bodies = { Find("Cart1").GetComponent<Rigidbody>(), Find("Cart2").GetComponent<Rigidbody>() };
		Run("enter aiTriggerCheck", "hit AiCart");
		// Both carts are expected off the track, at mass 100 and free to rotate only about Y.
		foreach (Rigidbody body in bodies)
		{
			Assert.False(body.GetComponent<TrackCart>().enabled);
			Assert.Equal(100, body.mass);
			Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, body.constraints);
		}
		Run("wait 0.1");
		Assert.True(Shown("levelFailedPanel"));
		// A single +++failed print shows the failure is handled once, and unlockedLevels stays 0.
		Assert.Equal(1, TimesPrinted("+++failed"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedLevels"));
	}

	[Fact]
	public void CrossingTracksFreezesCartsHidesPassengersAndFails()
	{
		StartLevel(1);
		// Crossing tracks during the station stop freezes Cart2 and hides the waiting passenger.
		Run("enter station1Trigger", "wait 3.5", "enter trackCrossedTrigger");
		Assert.Equal(RigidbodyConstraints.FreezeAll, Find("Cart2").GetComponent<Rigidbody>().constraints);
		Assert.False(Find("pickPassenger").activeSelf);
		Run("wait 3.1");
		Assert.True(Shown("levelFailedPanel"));
	}

	[Fact]
	public void LevelFailedTriggerExplodesAndFailsTheLevel()
	{
		StartLevel(1);
		Run("enter levelFailedTrigger", "wait 0.1");
		Assert.Contains("explosion(Clone) appears at (2, 1, 5)", Printed);
		Transform camera = Find("camera").transform;
		// The camera is expected to face Cart1 exactly, matching LookRotation from the camera
		// toward the cart.
		Assert.Equal(Quaternion.LookRotation(Find("Cart1").transform.position - camera.position).eulerAngles, camera.eulerAngles);
		Assert.Equal(RigidbodyConstraints.FreezeAll, Find("Cart1").GetComponent<Rigidbody>().constraints);
		Run("wait 3");
		Assert.True(Shown("levelFailedPanel"));
	}

	[Fact]
	public void ParkReachedAfterAFailureEndsFailed()
	{
		StartLevel(1);
		// Entering parkTrigger after levelFailedTrigger must not complete the level.
		Run("enter levelFailedTrigger", "enter parkTrigger", "wait 3.2");
		Assert.Contains("levelfailed", Printed);
		Assert.True(Shown("levelFailedPanel"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedLevels"));
	}

	/// <summary>
	/// Each row pairs a trigger with the prompt it opens; only brakeTrigger leaves the vertical
	/// slider enabled while paused.
	/// </summary>
	[Theory]
	[InlineData("brakeTrigger", "handStopAnimation")]
	[InlineData("breakTrigger", "trackSwitchRightAnim")]
	[InlineData("AiBrakeTrigger", "aiPopUp")]
	[InlineData("turningTrigger", "turningPopUp")]
	public void PromptsPausePlayUntilClicked(string trigger, string prompt)
	{
		StartLevel(1);
		Run("enter " + trigger);
		// Timer text captured before waiting proves the clock froze while timeScale is 0.
		string clock = Find("Timer").GetComponent<Text>().text;
		Run("wait 2");
		Assert.True(Shown(prompt));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(clock, Find("Timer").GetComponent<Text>().text);
		Assert.Equal(trigger == "brakeTrigger", Find("Verticle Slider").GetComponent<Slider>().enabled);
		Run("click " + prompt);
		Assert.False(Shown(prompt));
		Assert.Equal(1, Time.timeScale);
		Assert.True(GameManager.gameIsActive);
	}

	[Theory]
	[InlineData("takeLeftTrigger", "takeLeftObj")]
	[InlineData("takeRightTrigger", "TakeRightObj")]
	public void TurnHintsHideAfterFourSeconds(string trigger, string hint)
	{
		StartLevel(1);
		// Waits of 3.9 and then 0.2 seconds bracket the four second hint lifetime.
		Run("enter " + trigger, "wait 3.9");
		Assert.True(Shown(hint));
		Run("wait 0.2");
		Assert.False(Shown(hint));
	}

	[Fact]
	public void SwitchTriggersSetTheSwitchState()
	{
		Program.Open("Level1");
		// Two entries into trackSwitchChanger are expected to leave currentTrackToSwitch at 2.
		Run("enter trackSwitchChanger", "enter trackSwitchChanger", "enter canSwitch");
		SpeedControl control = Find("Control").GetComponent<SpeedControl>();
		Assert.Equal(2, control.currentTrackToSwitch);
		Assert.True(control.canSwitch);
		Run("enter cannotSwitch");
		Assert.False(control.canSwitch);
	}

	[Fact]
	public void AiTriggerShowsTheAiTram()
	{
		Program.Open("Level1");
		Assert.False(Shown("AiCart"));
		Run("enter aiTriggerCheck");
		Assert.True(Shown("AiCart"));
	}

	[Fact]
	public void PhysicChangerSetsJointStrength()
	{
		Program.Open("Level1");
		Run("enter cartPhysicChanger");
		// cartPhysicChanger sets breakForce 500 on both carts' ConfigurableJoints and breakTorque
		// 500 on Cart2's.
		Assert.All(new[] { "Cart1", "Cart2" }, cart => Assert.Equal(500, Find(cart).GetComponent<ConfigurableJoint>().breakForce));
		Assert.Equal(500, Find("Cart2").GetComponent<ConfigurableJoint>().breakTorque);
		// joint starts unbreakable; entering with Cart2 leaves the FixedJoint added to Cart2 at
		// infinite breakTorque.
		FixedJoint joint = Find("joint").GetComponent<FixedJoint>(), other = Find("Cart2").AddComponent<FixedJoint>();
		Assert.Equal(float.PositiveInfinity, joint.breakForce);
		Run("enter cartPhysicChanger joint", "enter cartPhysicChanger Cart2");
		Assert.Equal(500, joint.breakForce);
		Assert.Equal(500, joint.breakTorque);
		Assert.Equal(float.PositiveInfinity, other.breakTorque);
		Object.Destroy(joint);
		// This entry runs after the FixedJoint is destroyed and passes as long as nothing throws.
		Run("enter cartPhysicChanger joint");
	}

	[Fact]
	public void PassengersWalkTheirWaypointsAndRideTheTram()
	{
		Program.Open("Level1");
		// The drop passenger is expected to cross z 4.5 between 1.5 and 2 seconds while walking.
		Run("wait 1.5");
		Assert.True(Find("dropPassenger").transform.position.z < 4.5f);
		Run("wait 0.5");
		Assert.True(Find("dropPassenger").transform.position.z > 4.5f);
		Assert.Equal("Walk", Find("dropPassenger").GetComponent<Animator>().lastTrigger);
		Find("dropPassenger").GetComponent<CharacterExit>().loop = true;
		Run("enter station1Trigger", "wait 0.5");
		Transform pick = Find("pickPassenger").transform;
		// Half a second into the stop the picked passenger is expected between x 7.4 and 7.7.
		Assert.InRange(pick.position.x, 7.4f, 7.7f);
		Assert.InRange(pick.eulerAngles.y, -91, -85);
		Run("wait 1.2");
		Assert.Equal("Idle", pick.GetComponent<Animator>().lastTrigger);
		Run("wait 2.2");
		Assert.Contains(pick.GetComponent<Animator>().lastTrigger, new[] { "leftAnimations", "rightAnimations" });
		// Entering tram0 reparents pickHolder under Cart1, and a drop passenger exists again.
		Run("enter tram0 pickPassenger");
		Assert.Equal("Cart1", Find("pickHolder").transform.parent.name);
		Assert.NotNull(Find("dropPassenger"));
	}

	[Fact]
	public void DoorsOpenAtStartAndCloseBack()
	{
		Program.Open("Level1");
		Run("wait 0.5");
		// Door z is compared to 2 decimal places: 1 after half a second, back to 0 by 2.1 seconds.
		Assert.Equal(1, Find("door0").transform.localPosition.z, 2);
		Assert.Contains("sound doorOpen", Printed);
		Run("wait 1.6");
		Assert.Equal(0, Find("door0").transform.localPosition.z, 2);
		Assert.Contains("sound doorClose", Printed);
	}

	[Fact]
	public void SceneryEmitsFollowsAndQueues()
	{
		Program.Open("Level1");
		ParticleSystem particles = Find("emitter").GetComponent<ParticleSystem>();
		float started = Time.time;
		// The loops poll in 0.1 second steps with caps, so the test ends even if the emitter never
		// stops or restarts.
		for (int i = 0; i < 120 && particles.isPlaying; i++) Run("wait 0.1");
		Assert.InRange(Time.time - started, 0.9f, 11.2f);
		for (int i = 0; i < 130 && !particles.isPlaying; i++) Run("wait 0.1");
		Assert.True(particles.isPlaying);
		Material[] materials = Find("sign").GetComponent<Renderer>().sharedMaterials;
		// The sign's two materials render in queues 2500 and 2600.
		Assert.Equal(new[] { 2500, 2600 }, new[] { materials[0].renderQueue, materials[1].renderQueue });
		Assert.Equal("(2, 2, 5)", Find("follower").transform.position.ToString());
	}
}

/// <summary>
/// Sign-in, leaderboard, achievement and saved progress tests driven through GSConfig.
/// </summary>
public class PlayGamesTests : GameTest
{
	[Fact]
	public void SignInThroughAScreenThenShowAndSaveProgress()
	{
		Program.Open("Menu");
		// With nothing stored, objCollectedCount reads back as 18 zeros.
		Assert.Equal(new int[18], PlayerPrefsX.GetIntArray("objCollectedCount"));
		// The first call is expected to sign in and set the leaderboard on-sign-in flag; later
		// calls clear both flags and print what they showed.
		GSConfig.ShowLeaderBoard();
		Assert.True(GameConfigs2015.ShowLeaderBoardsOnSignIn && GSConfig.isSignG);
		GSConfig.ShowLeaderBoard();
		GSConfig.ShowAchievements();
		Assert.False(GameConfigs2015.ShowLeaderBoardsOnSignIn || GameConfigs2015.ShowAchievementsOnSignIn);
		Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER shown", Printed);
		Assert.Contains("achievements shown", Printed);
		// Saving then loading is expected to print trainsimSavedKey as 1_1_1.
		GSConfig.SaveMyDataSavedGames();
		GSConfig.ShowSavedGames();
		Assert.Contains("loaded trainsimSavedKey: 1_1_1", Printed);
	}

	[Fact]
	public void StoredProgressIsReadBack()
	{
		// A stored array is read into objCollectList when the menu opens.
		PlayerPrefsX.SetIntArray("objCollectedCount", new[] { 4, 5 });
		Program.Open("Menu");
		Assert.Equal(new[] { 4, 5 }, GSConfig.objCollectList);
	}

	[Fact]
	public void AchievementsUnlockOnMobileByUnlockedLevels()
	{
		PlayerPrefs.SetInt("unlockedLevels", 4);
		// Nothing unlocks until ForMobile is true; with 4 unlocked levels ACH_2 unlocks and ACH_3
		// does not.
		GSConfig.CheckAchievments();
		Assert.DoesNotContain("achievement", Printed);
		gameConfigs.ForMobile = true;
		GSConfig.CheckAchievments();
		Assert.Contains(GSConfig.ACH_2 + " unlocked", Printed);
		Assert.DoesNotContain(GSConfig.ACH_3, Printed);
	}
}
