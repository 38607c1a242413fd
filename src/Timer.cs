/*
 * Counts whole seconds from StartTime and writes them to its Text as minutes and seconds; for
 * example, 125 s shows 02:05.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	float startTime;
	bool isRunning;

	public void StartTime()
	{
		startTime = Time.time;
		isRunning = true;
	}

	void Update () {
		if(isRunning)
		{
			int seconds = (int)(Time.time - startTime);
			GetComponent<Text> ().text = (seconds / 60).ToString ("00") + ":" + (seconds % 60).ToString ("00");
		}
	}
}
