using UnityEngine;

public class PlayRandomAudio : MonoBehaviour {

	public AudioClip[] clips = new AudioClip[0];

	// plays one of the clips, picked at random, on this object's AudioSource
	public void playRandomAudioNow () {
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clips[Random.Range(0, clips.Length)];
		source.Play();
	}
}
