/*
 * Reacts to the trigger volumes a cart passes through, choosing the action by the entered object's
 * name: tutorial pauses and pop-ups, braking and parking, station stops that swap which characters
 * walk, track-switch state, AI tram activation, joint strength and two kinds of level failure.
 * Start caches the carts, joints and station characters, and takes the character lists again
 * shortly afterwards. Most actions go through GameManager._instance, the HUD's UiController and
 * objects looked up by name, so those names and tags must exist in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
namespace ZenFulcrum.Track
{
	public class CartTriggerCheck : MonoBehaviour
	{
		/// <summary>
		/// Characters that leave the tram at the station; filled by tag in Start and again by
		/// SetCharacters.
		/// </summary>
		GameObject[] StationDropCharacters;
		GameObject[] stationPickCharacters;
		CharactersAi[] allChars;
		TrackCart[] allCarts;
		ConfigurableJoint[] allJoints;
		public GameObject explostion;
		void Start()
		{
			// Invoke calls by method name; SetChars runs after 0.1 s and SetCharacters after 1 s,
			// so the lists reflect the scene at those times and not only at Start.
			Invoke ("SetChars",0.1F);
			StationDropCharacters = GameObject.FindGameObjectsWithTag ("StationDropCharacters");
			stationPickCharacters = GameObject.FindGameObjectsWithTag ("StationPickCharacters");
			allCarts = GameObject.FindObjectsOfType (typeof(TrackCart)) as TrackCart[];
			allJoints = GameObject.FindObjectsOfType (typeof(ConfigurableJoint)) as ConfigurableJoint[];
			Invoke("SetCharacters",1);
		}

		void SetChars()
		{
			allChars = GameObject.FindObjectsOfType (typeof(CharactersAi)) as CharactersAi[];
		}

		void SetCharacters()
		{
			StationDropCharacters = GameObject.FindGameObjectsWithTag ("StationDropCharacters");
			stationPickCharacters = GameObject.FindGameObjectsWithTag ("StationPickCharacters");
		}

		void DisableTurnLeftObj()
		{
			GameObject.FindGameObjectWithTag ("HUD").GetComponent<UiController>().takeLeftObj.SetActive(false);
		}

		void DisableTurnRightObj()
		{
			GameObject.FindGameObjectWithTag ("HUD").GetComponent<UiController>().TakeRightObj.SetActive(false);
		}

		/// <summary>
		/// Same steps as GameManager.LevelFailed, run here through a delayed Invoke after a crash.
		/// </summary>
		void LevelFailed()
		{
			MainMenu.fromLevelComplete=false;
			MainMenu.fromLevelFailed =true;
			print ("+++failed");
			GameManager.gameIsActive = false;
			GameManager._instance._hud.SetActive (false);
			GameManager._instance.mainCamera.gameObject.GetComponentInParent<RotationController> ().enabled = false;
			GameManager._instance.mainCamera.gameObject.GetComponentInParent<InputControllerMobile> ().enabled = false;
			Application.LoadLevel ("Menu");
		}

		void OnTriggerEnter(Collider other)
		{
			if(other.gameObject.name == "brakeTrigger")
			{
				// Verticle Slider is looked up by that exact name, and GameObject.Find returns
				// null when it is missing or inactive.
				GameObject.Find("Verticle Slider").GetComponent<Slider>().enabled = true;
				print ("apply breaks");
				GameManager._instance.firstBreakHelp = true;
				GameManager._instance.handStopAnimation.SetActive(true);
				// Setting timeScale to 0 freezes physics and scaled-time delays until other code
				// sets it back.
				Time.timeScale = 0;
				print (other.gameObject.name+ " triggerd");
			}
			if(other.gameObject.name == "parkTrigger")
			{
				print ("parked");
				GameManager._instance.CartParked ();
				GameObject.Find("Cart1").GetComponent<TrackCart>().CurrentTrack.brakes.targetSpeed=0;
			}
			if(other.gameObject.name == "station1Trigger")
			{
				print ("station 1 ");
				GameObject.Find("Cart1").GetComponent<TrackCart>().CurrentTrack.brakes.targetSpeed=0;

				GameManager._instance.ReachedStation();
				// Drop characters hand control from CharactersAi to CharacterExit, whose Start
				// reparents them and walks them off; pick characters start their CharactersAi
				// route.
				foreach (GameObject go in StationDropCharacters) 
				{
					go.GetComponent<CharactersAi>().enabled =false;
					go.GetComponent<CharacterExit>().enabled =true;
				}
				foreach (GameObject go in stationPickCharacters) 
				{
					go.GetComponent<CharactersAi>().enabled =true;
				}
			}
			if(other.gameObject.name == "station1")
			{
				GameObject.Find("Cart1").GetComponent<TrackCart>().CurrentTrack.brakes.targetSpeed=0;
			}
			if(other.gameObject.name == "breakTrigger")
			{
				GameManager.gameIsActive=false;
				GameManager._instance.firstSwitchHelp = true;
				GameManager._instance.trackSwitchRightAnim.SetActive(true);
				Time.timeScale=0;
			}
			if(other.gameObject.name == "trackSwitchChanger")
			{
				// Each pass advances SpeedControl's switch index by one.
				GameObject.Find("Control").GetComponent<SpeedControl>().currentTrackToSwitch++;
				print ("switched current track ");
			}

			if(other.gameObject.name == "trackCrossedTrigger")
			{

				GameManager._instance.isLevelFailed = true;
				foreach (TrackCart item in allCarts) 
				{
					item.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				}
				foreach (CharactersAi item in allChars) 
				{
					// CharacterExit destroys characters that finish walking off, and a destroyed
					// Unity object tests false here.
					if(item)
					{
						item.gameObject.SetActive(false);
					}
					
				}
				foreach (TrackCart item in allCarts) 
				{
					item.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				}
				Invoke("LevelFailed",3);
			}
			if(other.gameObject.name == "levelFailedTrigger")
			{

				GameManager._instance.isLevelFailed = true;
				GameManager._instance.mainCamera.GetComponent<LookAtCam>().enabled = true;
				// The explosion prefab is spawned at this cart's position and rotation.
				Instantiate (explostion,transform.position,transform.rotation);
				foreach (TrackCart item in allCarts) 
				{
					item.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				}
				Invoke("LevelFailed",3);
			}

			if(other.gameObject.name == "AiBrakeTrigger")
			{
				GameManager.gameIsActive=false;
				GameObject.FindGameObjectWithTag ("HUD").GetComponent<UiController>().aiPopUp.SetActive(true);
				Time.timeScale=0;
			}

			if(other.gameObject.name == "turningTrigger")
			{
				GameManager.gameIsActive=false;
				GameObject.FindGameObjectWithTag ("HUD").GetComponent<UiController>().turningPopUp.SetActive(true);
				Time.timeScale=0;
			}

			if(other.gameObject.name == "takeLeftTrigger")
			{
				GameObject.FindGameObjectWithTag ("HUD").GetComponent<UiController>().takeLeftObj.SetActive(true);
				// The hint hides itself after 4 s through DisableTurnLeftObj.
				Invoke("DisableTurnLeftObj",4);
			}

			if(other.gameObject.name == "takeRightTrigger")
			{
				GameObject.FindGameObjectWithTag ("HUD").GetComponent<UiController>().TakeRightObj.SetActive(true);
				Invoke("DisableTurnRightObj",4);
			}

			if(other.gameObject.name == "canSwitch")
			{
				GameObject.Find("Control").GetComponent<SpeedControl>().canSwitch=true;
			}
			if(other.gameObject.name == "cannotSwitch")
			{
				GameObject.Find("Control").GetComponent<SpeedControl>().canSwitch=false;
			}

			if(other.gameObject.name == "aiTriggerCheck")
			{
				other.gameObject.GetComponent<AiTriggerCheck>().ActivateAiTram();
			}

			if(other.gameObject.name == "cartPhysicChanger")
			{
				foreach (ConfigurableJoint item in allJoints) 
				{
					// Every cached joint gets the trigger's breakTorque as both its break force
					// and its break torque.
					item.GetComponent<ConfigurableJoint>().breakForce = other.gameObject.GetComponent<CartPhysicChanger>().breakTorque;
					item.GetComponent<ConfigurableJoint>().breakTorque = other.gameObject.GetComponent<CartPhysicChanger>().breakTorque;

				}
			}
		}


	}
	
}
