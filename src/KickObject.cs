using UnityEngine;

/// <summary>
/// Moves kickObject from startKickPos to endKickPos in maxKickCount equal steps, one per kick, each
/// taking kickPartTime seconds.
/// </summary>
public class KickObject : MonoBehaviour {
	public bool reverseMovement = false;
	public bool reverseMovementOnDone = false;
	public bool changePosition = false;
	public bool changeRotation = false;
	public Transform kickObject; // this is the object that actually move
	public Transform kickBtn; // this is the object that start the kick
	public Transform startKickPos; // the values of this objects are used as the kick_start values
	public Transform endKickPos; // the values of this objects are used as the kick_end values
	public Transform[] OnKickStart = new Transform[0]; // this functions run on kick start
	/// <summary>
	/// Entry point for message chains: other objects trigger a kick by sending this name.
	/// </summary>
	public void fcExucuteFunctions(){ // a kind of way to send messages.
		kickIt();
	}
	
	public Transform[] OnKickDone = new Transform[0]; // functions to run on kick done
	public int maxKickCount = 5;
	public int currKickCount = 0; // how many time was the kicj applied
	float startKickTime = -1f; // time after kick function is applied
	public float kickPartTime = 0.1f; // how long does the kick take for each kick call
	bool isKicking = false;
	Vector3 currStartKickPos = Vector3.zero;
	Vector3 currEndKickPos = Vector3.zero;
	Quaternion currStartKickRot = Quaternion.identity;
	Quaternion currEndKickRot = Quaternion.identity;
	public AnimationCurve kickPosByCurve;
	public AnimationCurve kickRotByCurve;
	public PlayAudio OnKickEnterAudio;
	public PlayAudio OnKickExitAudio;
	
	public void kickIt(){
		if (isKicking || currKickCount >= maxKickCount){ // if is kicking or every kick is used return and do nothing
			return;
		}
		// A kick with neither flag set neither counts nor fires any event.
		if(!changePosition && !changeRotation){ // check if there is no change in position or rotation than do not kick
			return;
		}
		isKicking = true;
		startKickTime = Time.time; // set kick start time
		currKickCount++; // keep track how many times kick was applied
		
		for(int i=0; i<OnKickStart.Length; i++){ // run every function on kick start
			if(OnKickStart[i]){
				OnKickStart[i].SendMessage("fcExucuteFunctions", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		if(OnKickEnterAudio){ // runs audio when start kicking
			OnKickEnterAudio.enableAudio();
		}
		// Step n covers fraction (n-1)/max to n/max of the way: with max 5 the third kick goes
		// from 0.4 to 0.6. Marker transforms are read now, so moving them affects later steps
		// only.
		if (currKickCount < maxKickCount+1){ // set the kick start and end
			// The button is hidden on the last step.
			if (kickBtn && currKickCount == maxKickCount){ // diable kick button when kicking is done
				kickBtn.gameObject.SetActive(false);
			}
			currStartKickPos = Vector3.Lerp(startKickPos.position, endKickPos.position, (float)(currKickCount-1)/(float)maxKickCount);
			currEndKickPos = Vector3.Lerp(startKickPos.position, endKickPos.position, (float)currKickCount/(float)maxKickCount);
			currStartKickRot = Quaternion.Lerp(startKickPos.rotation, endKickPos.rotation, (float)(currKickCount-1)/(float)maxKickCount);
			currEndKickRot = Quaternion.Lerp(startKickPos.rotation, endKickPos.rotation, (float)currKickCount/(float)maxKickCount);
		}
	}

	void kickEnd(){ // called when kicking is done
		isKicking = false;
		startKickTime = -1f;
		
		if(OnKickExitAudio){ // sounds when kicking is done
			OnKickExitAudio.enableAudio();
		}
		
		// The counter matches max once per series, so OnKickDone fires once; reverseMovement then
		// flips for the kicks that follow.
		if (currKickCount == maxKickCount){
			for(int i=0; i<OnKickDone.Length; i++){ // run every function on kick done
				if(OnKickDone[i]){
					OnKickDone[i].SendMessage("fcExucuteFunctions", SendMessageOptions.DontRequireReceiver);
				}
			}
			reverseReverseMovement(); // flip reverseMovement
		}
	}

	void FixedUpdate () {
		//----------------------------------------------------------------this part move the object every frame to make it smoother.
		if (startKickTime != -1f && currKickCount <= maxKickCount){
			// kickTimer is not clamped; the Lerp calls clamp it, so curve values above 1 or below
			// 0 are cut off.
			float kickTimer = (Time.time-startKickTime)/kickPartTime; // kick time shows how far in the kick animation the code is. if kick time is 1 kicking is done.
			// Reversed, the same step plays from its end back to its start.
			if (reverseMovement){ // if reverse movement reverse the time function. 
				kickTimer = 1f-kickTimer;// if kick time is starting with 0 it will be starting with 1.
			}
			// Rotation and position use separate curves and may be enabled independently.
			if (changeRotation){
				float rotT = kickRotByCurve.Evaluate(kickTimer);
				kickObject.transform.rotation = Quaternion.Lerp(currStartKickRot, currEndKickRot, rotT);
			}
			if (changePosition){ // and then move the object
				float posT = kickPosByCurve.Evaluate(kickTimer);
				kickObject.transform.position = Vector3.Lerp(currStartKickPos, currEndKickPos, posT);
			}
			if ((!reverseMovement && kickTimer >= 1) || (reverseMovement && kickTimer <= 0)){ // if kick is done than
				kickEnd();
			}
		}
	}
	
	//some extra functions
	public void setCurrKickCountZero (){
		currKickCount = 0;
	}
	
	public void reverseReverseMovement (){
		reverseMovement = !reverseMovement;
	}
	
	public void setReverseMovementTrue(){
		reverseMovement = true;
	}
	
	public void setReverseMovementFalse(){
		reverseMovement = false;
	}
}
