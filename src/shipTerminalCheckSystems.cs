/*
 * Runs a ship diagnostics screen. Once its check button is enabled and pressed, a timed coroutine
 * shows each system being checked, reports four as passing and the last as failing, and then
 * reveals a redirect button that forwards a message to another object. Texts come from the
 * localisation lookup at Start. isDone is saved and loaded under a key built from the scene name,
 * the save root's local position and a save point name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class shipTerminalCheckSystems : MonoBehaviour {
	//SCRIPT for ship systems diagnostics display
	public int isDone; //if executed , give 1 , use 0 if you wanna reset from 1
	public int computerState; //next execution will be done if is value compatible

	public Text systemErrorInfo;
	public Text systemErrorWarning;
//texts
	public string checking;
	public string energy;
	public string structIntegrity;
	public string lifeSupport;
	public string controlSys;
	public string navigation;
	public AudioSource okSound;
	public AudioSource errorSound;
	public string ok;
	public string error;
//buttons
	public GameObject redirectButton;
	public Text redirectButtonText;
	public GameObject checkSystemsButton;
	public Text chechSystemButtonText; //run diagnostics
	
//comunicate with
	public Transform onRedirectionButton; //set parent



	public Transform  saveRoot;
	public string idX;
	public string idY;



// Use this for initialization
	void Awake(){
		//save id by position
		idX = saveRoot.localPosition.x.ToString();
		//position.y
		idY = saveRoot.localPosition.y.ToString();
		
		
	}	
	/// <summary>
	/// Texts load first, then both buttons are hidden, so the screen has no controls until
	/// fcActiveCheckSystemButton is called.
	/// </summary>
	void Start () {
		fcLoadTexts();
		fcDefaultState();
	}

	void fcDefaultState(){
		redirectButton.SetActive(false);
		checkSystemsButton.SetActive(false);
	}

	
	// Update is called once per frame
	void Update () {
	}
	
	public void fcLoadTexts(){
		systemErrorInfo.text = "";
		systemErrorWarning.text = ltLoad.ltl.fcGT("ui_system_error");
		chechSystemButtonText.text = ltLoad.ltl.fcGT("ui_run_diag");
		checking = ltLoad.ltl.fcGT("ui_checking");
		energy = ltLoad.ltl.fcGT("ui_energy");
		structIntegrity = ltLoad.ltl.fcGT("ui_struct_inte");
		ok = ltLoad.ltl.fcGT("ui_ok");
		error = ltLoad.ltl.fcGT("ui_error");
		controlSys = ltLoad.ltl.fcGT("ui_control_systems");
		lifeSupport = ltLoad.ltl.fcGT("ui_life_support");
		navigation = ltLoad.ltl.fcGT("ui_navigation");
		redirectButtonText.text = ltLoad.ltl.fcGT("ui_redir_sys");
		
	}
	


	public void fcActiveCheckSystemButton(){
		checkSystemsButton.SetActive(true);
	}  

	/// <summary>
	/// Hiding the button before starting the coroutine means a second press cannot start an
	/// overlapping run.
	/// </summary>
	public void fcChechButtonSystems(){
		checkSystemsButton.SetActive(false);
		StartCoroutine(fcCheckingShipSystems());
	} 

	/// <summary>
	/// Four steps each show the line, wait 3 s, append a green ok with a sound, then pause 1 s.
	/// After 0.1 + 4 × 4 = 16.1 s the control systems line appears, fails 6 s later at 22.1 s, and
	/// the redirect button shows at about 24.1 s.
	/// </summary>
	public IEnumerator fcCheckingShipSystems(){
		systemErrorWarning.text = "";
		systemErrorInfo.text = "";
		yield return new WaitForSeconds(0.1f);
		// Assigning rather than appending keeps only the current system's line on screen.
		systemErrorInfo.text = checking + " " + energy;
		yield return new WaitForSeconds(3f);
		systemErrorInfo.text = systemErrorInfo.text +"   <color=lime>"+ok+"</color>";
		//sound
		okSound.Play();	
		yield return new WaitForSeconds(1f);
		systemErrorInfo.text = checking + " " + navigation;
		yield return new WaitForSeconds(3f);
		systemErrorInfo.text = systemErrorInfo.text +"   <color=lime>"+ok+"</color>";
		//sound
		okSound.Play();	
		yield return new WaitForSeconds(1f);
		systemErrorInfo.text = checking + " " + lifeSupport;
		yield return new WaitForSeconds(3f);
		systemErrorInfo.text = systemErrorInfo.text +"   <color=lime>"+ok+"</color>";
		//sound
		okSound.Play();	
		yield return new WaitForSeconds(1f);
		systemErrorInfo.text = checking + " " + structIntegrity;
		yield return new WaitForSeconds(3f);
		systemErrorInfo.text = systemErrorInfo.text +"   <color=lime>"+ok+"</color>";
		//sound
		okSound.Play();	
		yield return new WaitForSeconds(1f);
		systemErrorInfo.text = checking + " " + controlSys;
		yield return new WaitForSeconds(6f);
		//sound
		errorSound.Play();	
		systemErrorInfo.text = systemErrorInfo.text +"   <color=red>"+error+"</color>";

		yield return new WaitForSeconds(2f);
		redirectButton.SetActive(true);
	}
	public void fcRedirectionButton(){
		//communicate
		if(onRedirectionButton != null){onRedirectionButton.SendMessage("fcExucuteFunctions");}
	
	}
	
	
	//save and load
	void fcSaveGame(string _point){
		// For example, scene "ship", idX "1.5", idY "-2" and point "A" give the key
		// "ship1.5-2AisDone".
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"isDone", isDone);
	}
//load
	void fcLoadGame(string _point){	
		// A missing key loads as 0.
		isDone = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"isDone", 0);
	}
}
