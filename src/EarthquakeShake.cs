/*
 * During an earthquake, each frame sets the CameraShake impulse to shakeCurve scaled by
 * shakeValue; startEarthquake runs it for shakeDuration seconds and starts the audio.
 */
using UnityEngine;

public class EarthquakeShake : MonoBehaviour {
	bool isEarthquake = false;
	public float shakeValue = 1.0f;
	public float shakeDuration = 2.0f;
	public AnimationCurve shakeCurve = new AnimationCurve(new Keyframe(0,0f), new Keyframe(1, 0f)); // the curve formula (Y is between 0 and 1)
	float earthquakeEndTime;
	public PlayAudio shakeAudio;
	
	void startEarthquake(){
		isEarthquake = true;
		earthquakeEndTime = Time.time + shakeDuration;
		shakeAudio.enableAudio();
	}
	
	void Update(){
		if (isEarthquake){
			if (earthquakeEndTime < Time.time){
				isEarthquake = false;
			}else{
				// The curve input is remaining time over duration, running from 1 at the start
				// down to 0 at the end.
				CameraShake.setCameraShakeImpulseValue(shakeCurve.Evaluate((earthquakeEndTime-Time.time)/shakeDuration)*shakeValue);
			}
		}
	}
}
