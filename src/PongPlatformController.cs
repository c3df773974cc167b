/*
 * Slides the platform along its local X axis toward the last touched point while it is active.
 * setTargetPosition records the start point, start time and a duration based on distance, and
 * FixedUpdate interpolates between them.
 */
using UnityEngine;

public class PongPlatformController : MonoBehaviour {
	public float platformSpeed = 5;
	public Vector3 targetPosition;
	Vector3 startPos = Vector3.zero;
	Vector3 onTouchPos = Vector3.zero;
	public bool isPlatformActive;
	float startTime;
	float endTime;
	
	void Start () {
		startPos = transform.position;
	}
	
	public void setStartPosition (){
		transform.position = startPos;
	}
	
	public void setPlatformActive(bool tActive){
		isPlatformActive = tActive;
		targetPosition = transform.localPosition;
	}
	
	public void setTargetPosition(Vector2 targetPos){
		onTouchPos = transform.localPosition;
		targetPosition = new Vector3(targetPos.x, transform.localPosition.y, transform.localPosition.z);
		startTime = Time.time;
		// The time window equals the distance, and FixedUpdate multiplies progress by
		// platformSpeed; a 2-unit move at speed 5 finishes in 0.4 s, after which Lerp stays
		// clamped at the target.
		endTime = Time.time + Vector3.Distance(transform.localPosition, targetPosition);
	}
	
	public void resetPlatform(){
		transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
	}
	
	void FixedUpdate(){
		if (isPlatformActive){
			transform.localPosition = Vector3.Lerp (onTouchPos, targetPosition, ((Time.time - startTime) / (endTime - startTime))*platformSpeed);
		}
	}
}
