/*
 * Starts and stops the AudioSource on this same object, found anew each call.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour {

	public void enableAudio () {
		GetComponent<AudioSource>().Play();
	}

	public void disableAudio () {
		GetComponent<AudioSource>().Stop();
	}
}
