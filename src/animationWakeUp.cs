/*
 * Plays a wake-up cutscene. startCutscene opens hatch A and freezes the player, then playCutscene
 * holds the camera at cutsceneParent. After the wake animation, fcParentCameraToPlayer returns the
 * camera and sets opened, which the save and load handlers store.
 */
using UnityEngine;
using System.Collections;

public class animationWakeUp : MonoBehaviour {
	public int opened;
	
	public Animation wakeUpAnimation;
	
	public Animation hatchAAnimation;
	public Animation hatchBAnimation;
	
	public AnimationClip wakeUpAnimationClip;
	
	public Transform playerParentCamera;
	public Transform playerCamera;
	
	public AudioSource airAudioSource;
	public AudioSource hydraulicAudioSource;
	public AudioSource playerWakeAudioSource;
	
	public Transform cutsceneParent;
	

	public string idX;
	public string idY;
	public Transform saveRoot;
	
	void Awake (){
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

	}
	IEnumerator playCutscene (){
		playerCamera.parent = cutsceneParent;
		playerCamera.position = cutsceneParent.position;
		playerCamera.rotation = cutsceneParent.rotation;
		yield return new WaitForSeconds (3.5f);

		hatchBAnimation.Play ();
		wakeUpAnimation.Play ();
		hydraulicAudioSource.Play ();
		playerWakeAudioSource.Play ();
		// Waits the length of the state named after wakeUpAnimationClip, so the camera returns
		// only when the wake animation ends.
		yield return new WaitForSeconds (wakeUpAnimation [wakeUpAnimationClip.name].length);
		StartCoroutine (fcParentCameraToPlayer());
		// Runs right after the coroutine starts, so upward receivers are released while the camera
		// stays frozen 0.3 s longer.
		playerParentCamera.SendMessageUpwards ("fcFreezPlayer",false);
		
	}
	IEnumerator fcParentCameraToPlayer (){
		playerCamera.parent = playerParentCamera;
		playerCamera.localPosition = new Vector3 (0, 0, 0);
		playerCamera.localRotation = Quaternion.identity;
		yield return new WaitForSeconds (0.3f);
		playerCamera.SendMessage ("fcFreezPlayer",false);
		// Set only once the camera is back, so a save taken earlier stores the previous value.
		opened = 1;

	}
	//<<<<<<<<<<<<<<<<<<<<<<<< saving load data
	void fcSaveGame(string _point){
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"opened", opened);
	}	
	void fcLoadGame(string _point){
		// A missing key keeps the current value, and a saved 1 replays both hatch clips forward.
		opened = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"opened", opened);
		
		if (opened == 1) {
			hatchBAnimation.Play();
			hatchAAnimation.Play();
		}
		
	}
	// >>>>>>>>>>>>>>>>>>>>>>>> saving load data
}
