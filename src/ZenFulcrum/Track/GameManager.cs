/*
 * Runs the level's flow and is reached by other scripts through the static _instance, which is set
 * in Start, so it must not be used before that. Start hides the HUD and locks the camera controls,
 * then a coroutine closes the tram doors, flies the camera to its driving pose and hands control
 * over. Station arrival and parking lock the controls and move the camera to the park view,
 * failure locks them and loads the Menu, and a parked cart finishes as either a completed or a
 * failed level. The static gameIsActive flag tells other code whether the player is in control.
 */
using UnityEngine;
using System.Collections;

namespace ZenFulcrum.Track
{
	public class GameManager : MonoBehaviour 
	{
		[HideInInspector]
		public GameObject mainCamera;
		[HideInInspector]
		public GameObject _hud;
		[HideInInspector]
		public GameObject timer;
		GameObject mainCamObj;
		GameObject parkCameraObj;
		/// <summary>
		/// Shared play flag: false while cutscenes, pop-ups or scene changes run, true once
		/// controls are handed back.
		/// </summary>
		public static bool gameIsActive=false;
		public static GameManager _instance;
		public GameObject handAnimation;
		public GameObject handStopAnimation;
		public GameObject middleStop1;
		public GameObject trackSwitchRightAnim;
		public int currentLevel;
		public float stationCharactersInTime;
		public static bool gameIsPause = false;

		public static int adType=0;

		[HideInInspector]
		public bool firstAccelHelp;
		[HideInInspector]
		public bool firstBreakHelp;
		[HideInInspector]
		public bool firstSwitchHelp;
		/// <summary>
		/// Set by the crash handlers and checked by LevelComplete, so a crashed run that still
		/// reaches parking counts as failed.
		/// </summary>
		[HideInInspector]
		public bool isLevelFailed;

		void Start () 
		{
			gameIsPause = false;
			_instance = this;
			mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
			mainCamera.gameObject.GetComponentInParent<RotationController> ().enabled = false;
			mainCamera.gameObject.GetComponentInParent<InputControllerMobile> ().enabled = false;

			mainCamObj = GameObject.FindGameObjectWithTag ("mainCameraPos");
			parkCameraObj = GameObject.FindGameObjectWithTag ("parkCameraPos");
			timer = GameObject.FindGameObjectWithTag ("Timer");
			// The HUD must be active when the scene loads, since tag lookup skips inactive
			// objects; after this it is reached only through _hud.
			_hud = GameObject.FindGameObjectWithTag ("HUD");
			_hud.SetActive (false);
			// Started by name, so the coroutine must keep the name GameStartCamera.
			StartCoroutine ("GameStartCamera");

			if(currentLevel == 1)
			{
				// Level 1 shows the accelerate hint and marks it through firstAccelHelp.
				handAnimation.SetActive(true);
				firstAccelHelp = true;
			}
			//ad call
			if(adType == 0 && gameConfigs.mee)
			{
				gameConfigs.mee.runActions(gameConfigs.INGAME_page,1);
			}
		}

		IEnumerator GameStartCamera()
		{
			// Timeline, with stationCharactersInTime 5: the doors close at 5 s, the camera moves
			// from 7 s to 10 s, and play starts at 10 s; WaitForSeconds uses scaled time.
			yield return new WaitForSeconds (stationCharactersInTime);
			// The door steps are skipped when the tramModel object has no TramModel component.
			if(GameObject.FindGameObjectWithTag("tramModel").GetComponent<TramModel>())
			{
				GameObject.FindGameObjectWithTag("tramModel").GetComponent<TramModel>().CloseDoors();
			}
			yield return new WaitForSeconds (2);
			iTween.MoveTo(mainCamera, iTween.Hash("x", mainCamObj.transform.position.x,"y", mainCamObj.transform.position.y,"z", mainCamObj.transform.position.z, "time", 3, "easetype", iTween.EaseType.easeOutExpo));
			iTween.RotateTo(mainCamera, iTween.Hash("x", mainCamObj.transform.eulerAngles.x,"y", mainCamObj.transform.eulerAngles.y,"z", mainCamObj.transform.eulerAngles.z, "time", 3, "easetype", iTween.EaseType.easeOutExpo));
			yield return new WaitForSeconds (3);
			StartGame ();

		}
		void StartGame()
		{
			_hud.SetActive (true);
			mainCamera.gameObject.GetComponentInParent<RotationController> ().enabled = true;
			mainCamera.gameObject.GetComponentInParent<InputControllerMobile> ().enabled = true;
			timer.GetComponent<Timer> ().StartTime ();
			gameIsActive = true;
		}

		public void ReachedStation()
		{
			gameIsActive = false;
			_hud.SetActive (false);
			mainCamera.gameObject.GetComponentInParent<RotationController> ().enabled = false;
			mainCamera.gameObject.GetComponentInParent<InputControllerMobile> ().enabled = false;
			iTween.MoveTo(mainCamera, iTween.Hash("x", parkCameraObj.transform.position.x,"y", parkCameraObj.transform.position.y,"z", parkCameraObj.transform.position.z, "time", 3, "easetype", iTween.EaseType.easeOutExpo));
			iTween.RotateTo(mainCamera, iTween.Hash("x", parkCameraObj.transform.eulerAngles.x,"y", parkCameraObj.transform.eulerAngles.y,"z", parkCameraObj.transform.eulerAngles.z, "time", 3, "easetype", iTween.EaseType.easeOutExpo));
			iTween.MoveTo(mainCamera, iTween.Hash("x", parkCameraObj.transform.position.x,"y", parkCameraObj.transform.position.y,"z", parkCameraObj.transform.position.z, "time", 3, "easetype", iTween.EaseType.easeOutExpo));
			iTween.RotateTo(mainCamera, iTween.Hash("x", parkCameraObj.transform.eulerAngles.x,"y", parkCameraObj.transform.eulerAngles.y,"z", parkCameraObj.transform.eulerAngles.z, "time", 3, "easetype", iTween.EaseType.easeOutExpo));

			// StationComplete runs 4 s later, after the 3 s camera move has finished.
			Invoke("StationComplete",4);
			if(GameObject.FindGameObjectWithTag("tramModel").GetComponent<TramModel>())
			{
				GameObject.FindGameObjectWithTag("tramModel").GetComponent<TramModel>().OpenDoors();
			}
		}

		void StationComplete()
		{

			middleStop1.SetActive(false);
			if(GameObject.FindGameObjectWithTag("tramModel").GetComponent<TramModel>())
			{
				GameObject.FindGameObjectWithTag("tramModel").GetComponent<TramModel>().CloseDoors();
			}
			iTween.MoveTo(mainCamera, iTween.Hash("x", mainCamObj.transform.position.x,"y", mainCamObj.transform.position.y,"z", mainCamObj.transform.position.z, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
			iTween.RotateTo(mainCamera, iTween.Hash("x", mainCamObj.transform.eulerAngles.x,"y", mainCamObj.transform.eulerAngles.y,"z", mainCamObj.transform.eulerAngles.z, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
			// EnableControls restores play 2 s later, after the 1.5 s camera return.
			Invoke("EnableControls",2);

		}

		void EnableControls()
		{
			gameIsActive = true;
			_hud.SetActive (true);
			mainCamera.gameObject.GetComponentInParent<RotationController> ().enabled = true;
			mainCamera.gameObject.GetComponentInParent<InputControllerMobile> ().enabled = true;
		}

		public void CartParked()
		{
			gameIsActive = false;
			_hud.SetActive (false);
			mainCamera.gameObject.GetComponentInParent<RotationController> ().enabled = false;
			mainCamera.gameObject.GetComponentInParent<InputControllerMobile> ().enabled = false;
			iTween.MoveTo(mainCamera, iTween.Hash("x", parkCameraObj.transform.position.x,"y", parkCameraObj.transform.position.y,"z", parkCameraObj.transform.position.z, "time", 3, "easetype", iTween.EaseType.easeOutExpo));
			iTween.RotateTo(mainCamera, iTween.Hash("x", parkCameraObj.transform.eulerAngles.x,"y", parkCameraObj.transform.eulerAngles.y,"z", parkCameraObj.transform.eulerAngles.z, "time", 3, "easetype", iTween.EaseType.easeOutExpo));
			// LevelComplete runs once the 3 s camera move to the park view is done.
			Invoke ("LevelComplete",3);
		}

		public void LevelFailed()	
		{
			MainMenu.fromLevelComplete=false;
			MainMenu.fromLevelFailed =true;
			print ("+++failed");
			gameIsActive = false;
			_hud.SetActive (false);
			mainCamera.gameObject.GetComponentInParent<RotationController> ().enabled = false;
			mainCamera.gameObject.GetComponentInParent<InputControllerMobile> ().enabled = false;
			// The two MainMenu statics keep their values across the scene load, unlike this
			// object.
			Application.LoadLevel ("Menu");
		}

		void LevelComplete()
		{
			if(isLevelFailed)
			{
				print ("levelfailed");
				LevelFailed();
			}
			else
			{
				// Unlocks the next level only when this one was the highest unlocked:
				// selectedLevel 3 with unlockedLevels 3 stores 4, while with unlockedLevels 5
				// nothing changes.
				if(MainMenu.selectedLevel >= PlayerPrefs.GetInt ("unlockedLevels"))
				{
					PlayerPrefs.SetInt ("unlockedLevels",MainMenu.selectedLevel+1);
				}
				MainMenu.fromLevelComplete=true;
				Application.LoadLevel ("Menu");

				print ("levelcomplete");
			}

		}
	}
	
}
