/*
 * Turns the particle system on and off in cycles of random length. Timer plays it, waits, stops
 * it, waits again, then sets isReady. Holder checks isReady every 1.5 seconds and starts the next
 * cycle.
 */
using UnityEngine;
using System.Collections;

public class REmitter : MonoBehaviour {
	private ParticleSystem pS;
	private bool isReady;
	public int minSec=1;
	public int maxSec=12;

	void Start() {
		pS = GetComponent<ParticleSystem>();
		StartCoroutine(Timer());
		InvokeRepeating("Holder", 0f, 1.5f);
    }
	
	IEnumerator Timer() {
		isReady = false;
		pS.Play(true);
		// The integer Random.Range excludes its maximum, so with the defaults each wait lasts 1 to
		// 11 seconds.
		yield return new WaitForSeconds(Random.Range(minSec, maxSec));
		pS.Stop(true);
		yield return new WaitForSeconds(Random.Range(minSec, maxSec));
		isReady = true;
    }
	
	void Holder() {
		if(isReady) {
			StartCoroutine(Timer());
		}
	}
}
