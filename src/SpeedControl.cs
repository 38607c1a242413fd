/*
 * Plain data: a track index to switch to and a flag for switching.
 */
using UnityEngine;

public class SpeedControl : MonoBehaviour {

	public int currentTrackToSwitch;
	public bool canSwitch;
}
