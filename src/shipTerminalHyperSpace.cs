using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Hyperdrive screen. It starts in the error state, and the run button appears only after
/// fcSetHyperdriveClearError.
/// </summary>
public class shipTerminalHyperSpace : MonoBehaviour {
	public int isDone; //if executed , give 1 , use 0 if you wanna reset from 1
	public int computerState; //next execution will be done if is value compatible

	public Text hyperDriveOfflineText;
	public Text hyperDriveErrorText;
	public Text hyperDriveButtonText;
	public GameObject hyperDriveButton;

	public string hyperdriveOfflineString;
	public string hyperdriveErrorString;
	public string hyperdriveInfoString;
	public string hyperdriveControlString;
	public string hyperdriveEnginesString;
	public string hyperdriveAutoString;



	//comunicate with
	public Transform onHyperDriveRun; //set parent

	//load
	public Transform  saveRoot;
	public string idX;
	public string idY;
	
	public GameObject corridorPanel;
	// Use this for initialization
	void Awake(){
		//save id by position
		idX = saveRoot.localPosition.x.ToString();
		//position.y
		idY = saveRoot.localPosition.y.ToString();
		
		
	}
	void Start () {
		
		fcLoadTexts();
		// Needs the strings from fcLoadTexts, so it must come after it.
		fcSetHyperdriveError();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void fcLoadTexts(){
		hyperdriveOfflineString = ltLoad.ltl.fcGT("ui_hyperdrive_offline");
		hyperdriveErrorString = ltLoad.ltl.fcGT("ui_computer_damage");
		hyperdriveInfoString = ltLoad.ltl.fcGT("ui_hyperdrive_info");
		hyperdriveControlString = ltLoad.ltl.fcGT("ui_hyperdrive_control");
		hyperDriveButtonText.text = ltLoad.ltl.fcGT("ui_run_hyperdrive");
		hyperdriveEnginesString = ltLoad.ltl.fcGT("ui_start_engine");
		hyperdriveAutoString = ltLoad.ltl.fcGT("ui_hyperdrive_auto");
	}
	
	public void fcSetHyperdriveError(){
		hyperDriveOfflineText.text = hyperdriveOfflineString;
		hyperDriveOfflineText.color = Color.red;
		hyperDriveErrorText.text = hyperdriveErrorString;
		hyperDriveButton.SetActive(false);
	}
	public void fcSetHyperdriveClearError(){
		hyperDriveOfflineText.text = hyperdriveControlString;
		hyperDriveOfflineText.color = Color.white;
		hyperDriveErrorText.text = hyperdriveInfoString;
		hyperDriveButton.SetActive(true);
	}
	//hipedrive contorl button
	public void fcHypeDriveButton(){
		//activated by dialogue
		StartCoroutine(hyperDriveControl());
	}
	IEnumerator hyperDriveControl(){
		//comunicate with scene logic
		onHyperDriveRun.SendMessage("fcExucuteFunctions");
		// Hidden so the run cannot be started twice. The final auto text appears 0.3 + 4 = 4.3 s
		// after the press.
		hyperDriveButton.SetActive(false);
		hyperDriveErrorText.text = "";
		yield return new WaitForSeconds(0.3f);
		hyperDriveErrorText.text=  hyperdriveEnginesString;
		yield return new WaitForSeconds(4f);
		hyperDriveErrorText.text = hyperdriveAutoString;
		
		//end
		
	}
	//save and load
	void fcSaveGame(string _point){
		// The key is level + idX + idY + point + "isDone".
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"isDone", isDone);
	}
	//load
	void fcLoadGame(string _point){	
		isDone = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"isDone", 0);
	}
}
