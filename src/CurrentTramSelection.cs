/*
 * Hides every tram and character, then shows the pair at the saved currentTram index (0 when
 * unset); allCharacters must match allTrams index for index.
 */
using UnityEngine;

public class CurrentTramSelection : MonoBehaviour {
	public GameObject[] allTrams;
	public GameObject[] allCharacters;
	void Start () {
		for (int i = 0; i < allTrams.Length; i++) {
			allTrams [i].SetActive (false);
			allCharacters [i].SetActive (false);
		} 
		allTrams [PlayerPrefs.GetInt ("currentTram")].SetActive (true);
		allCharacters [PlayerPrefs.GetInt ("currentTram")].SetActive (true);
	}

}
