/*
 * Runs a cutscene that eases the player's camera into place, plays a sleep animation and closes
 * both hatches. fcStartSleepAnimation attaches the camera to moveToStartAnimation and raises
 * headAnimationFromTo. Update then moves that helper toward startAnimationPoint and, once the
 * rotations match, starts fcPlaySleepAnimation. The opened flag is shared by fcOpenChamber and the
 * save and load handlers.
 */
using UnityEngine;
using System.Collections;

public class animationSleep : MonoBehaviour {
	public int opened;

	public Animation sleepAnimation;

	public Animation hatchAAnimation;
	public Animation hatchBAnimation;

	public AnimationClip sleepAnimationClip;
	public AnimationClip wakeUpAnimationClip;

	public Transform playerParentCamera;
	public Transform playerCamera;
	public Transform playerInventory;
	public Transform startAnimationPoint;
	public Transform moveToStartAnimation;

	public AudioSource airAudioSource;
	public AudioSource hydraulicAudioSource;
	public AudioSource humAudioSource;

	public Transform cutsceneParent;

	public Transform onBlackInEnd;

	public bool headAnimationFromTo;

	public string idX;
	public string idY;
	public Transform saveRoot;
	
	void Awake (){
		// The saveRoot local x and y become part of the PlayerPrefs key, so the saved value
		// depends on where saveRoot sits.
		idX = saveRoot.localPosition.x.ToString ();
		idY = saveRoot.localPosition.y.ToString ();
	}	

	// Use this for initialization
	void Start (){

	}

	IEnumerator startCutscene (){
		yield return new WaitForSeconds (0f);
		hatchAAnimation.Play ();
		airAudioSource.Play ();
		playerParentCamera.SendMessageUpwards ("fcFreezPlayer",true);
		playerCamera.SendMessage ("fcFreezPlayer",true);
		StartCoroutine (playCutscene ());

	}	
	// Update is called once per frame
	void Update (){
		if (headAnimationFromTo == true) {
			// Turns at 80 degrees and moves 0.1 units per second, so a 90 degree turn takes about
			// 1.1 s, and in that time the helper moves at most about 0.11 units.
			moveToStartAnimation.transform.rotation = Quaternion.RotateTowards (moveToStartAnimation.transform.rotation,startAnimationPoint.rotation,80f * Time.deltaTime);
			moveToStartAnimation.transform.position = Vector3.MoveTowards(moveToStartAnimation.transform.position, startAnimationPoint.position, 0.1f * Time.deltaTime);
			// Only rotation is tested, so the handoff can come before the position reaches the
			// target.
			if (moveToStartAnimation.transform.rotation == startAnimationPoint.rotation) {
				headAnimationFromTo = false;
				StartCoroutine (fcPlaySleepAnimation ());
			}
		}
	}
	IEnumerator playCutscene (){
			playerCamera.parent = cutsceneParent;
			playerCamera.position = cutsceneParent.position;
			playerCamera.rotation = cutsceneParent.rotation;
		yield return new WaitForSeconds (3.5f);
		hatchBAnimation.Play ();
		hydraulicAudioSource.Play ();

		playerParentCamera.SendMessageUpwards ("fcFreezPlayer",false);
	
	}

	public void fcStartSleepAnimation (){
		playerInventory.SendMessage ("hideInventoryGUI");
		playerInventory.gameObject.SetActive (false);
		StartCoroutine (fcSleepAnimation ());
	}
	public IEnumerator fcSleepAnimation (){
		playerCamera.SendMessageUpwards ("fcFreezPlayer",true);	
		playerCamera.SendMessage ("fcFreezPlayer",true);

				
		fcParentCameraToMovePoint ();

		yield return new WaitForSeconds (4.1f);
		
	}
	void fcParentCameraToRootAnimation (){
		playerCamera.parent = playerParentCamera;
		playerCamera.localPosition = new Vector3 (0, 0, 0);
		playerCamera.localRotation = Quaternion.identity;
	}
	void fcParentCameraToMovePoint (){
		// Matching the helper to the camera pose first lets the camera reparent with zero local
		// offsets without jumping.
		moveToStartAnimation.position = playerCamera.position;
		moveToStartAnimation.rotation = playerCamera.rotation;
		playerCamera.parent = moveToStartAnimation;
		playerCamera.localPosition = new Vector3 (0, 0, 0);
		playerCamera.localRotation = Quaternion.identity;
		headAnimationFromTo = true;
	}

	IEnumerator fcPlaySleepAnimation (){
				fcParentCameraToRootAnimation ();
		sleepAnimation.Play ();
		humAudioSource.Play ();
		// Waits as long as the default clip's state lasts.
		yield return new WaitForSeconds (sleepAnimation [sleepAnimation.clip.name].length);
		// Starting at normalizedTime 1 with speed -1 plays each hatch clip backward from its last
		// frame.
		hatchBAnimation [hatchBAnimation.clip.name].normalizedTime = 1f;
		hatchBAnimation [hatchBAnimation.clip.name].speed = -1;
		hatchBAnimation.Play ();
		hatchAAnimation [hatchAAnimation.clip.name].normalizedTime = 1f;
		hatchAAnimation [hatchAAnimation.clip.name].speed = -1;
		hatchAAnimation.Play ();
		airAudioSource.Play ();

		yield return new WaitForSeconds (3f);



		// Reaches every object under the scene root.
		transform.root.BroadcastMessage ("fcCinematicBlackInSleep");
		yield return new WaitForSeconds (3f);
		if (onBlackInEnd != null) {
			onBlackInEnd.SendMessage ("fcExucuteFunctions");
		}
	}


	IEnumerator fcOpenChamber(){
		// The flag lets the opening play only once and is what fcSaveGame stores.
		if (opened == 0) {
			opened = 1;
			yield return new WaitForSeconds (0.2f);
			hatchBAnimation.Play ();
			yield return new WaitForSeconds (2f);
			hatchAAnimation.Play ();
		}
	}

	public void fcLoadMainMenuEnd(){

		Application.LoadLevel(2);

	}

	//<<<<<<<<<<<<<<<<<<<<<<<< saving load data
	void fcSaveGame(string _point){
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"opened", opened);
	}	
	void fcLoadGame(string _point){
		// The current value is the default, so a missing key leaves opened unchanged, and a saved
		// 1 replays both hatch clips forward.
		opened = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"opened", opened);

		if (opened == 1) {
			hatchBAnimation.Play();
			hatchAAnimation.Play();
		}

	}
	// >>>>>>>>>>>>>>>>>>>>>>>> saving load data
}
