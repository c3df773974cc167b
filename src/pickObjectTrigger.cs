using UnityEngine;

public class pickObjectTrigger : MonoBehaviour {
	// Use this for initialization
	void Start (){

	}
	
	// Update is called once per frame
	void Update (){

	}
	void OnTriggerEnter (Collider other){

		// Passes the collider up to this object and its parents, so a script on a parent can
		// handle contacts from a child trigger.
		transform.SendMessageUpwards ("fcTriggerEnter",other);

	}


	void OnTriggerExit (Collider other){

		transform.SendMessageUpwards ("fcTriggerExit",other);
	}
}
