/*
 * Each frame turns the object to face its target, or the main camera when isTargetCamera is set,
 * then adds a fixed local Euler offset.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {
	public bool isTargetCamera;
	public Transform target;
	public Vector3 addLocalRotation = Vector3.zero;
	
	void Start(){
		if(isTargetCamera){
			target = Camera.main.transform;
		}
	}
	
	void Update () {
		transform.LookAt(target);
		transform.localEulerAngles += addLocalRotation;
	}
}
