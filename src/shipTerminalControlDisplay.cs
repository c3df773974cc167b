using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// CO2 control screen. It runs decontamination with a progress slider and toggles the alarm mute.
/// </summary>
public class shipTerminalControlDisplay : MonoBehaviour {
	public int isDone; //if executed , give 1 , use 0 if you wanna reset from 1
	public int computerState; //next execution will be done if is value compatible
	public Text screenHeadLineText;
	public Text warningText;
	public Text warningInfoText;
	public Slider screenSlider;

	//CO2
	public Image highCO2;
	public Color highCO2COlor = new Color(1.0f, 0.0f,0.0f,1.0f);
	public Color originalCO2Color = new Color(1.0f, 1.0f,1.0f,0.0f);
	public float co2SliderValue;
	public Text CO2Index;
	public Text systemErrorInfo;
	public GameObject alarmButton;
	public Text alarmButtonText;
	//language
	public string warning;
	public string failure;
	public string warningInfo;



	public AudioSource okSound;
	public AudioSource errorSound;
	//controls
	public GameObject leftButton;
	public GameObject rightSystemsButton;

	public Transform onRedirectionButton; //set parent
	public string errorPlace;
	public int alarmOff; //needs a save trigger

	//executed sound
	public AudioSource alarmAudioSource;


	public GameObject onStart;
	public GameObject onDone;

	//other
	public bool decontaminationInProgress;
	public float co2MinValue =0.025f; //enough for decon without triggering fail , 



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
	void Start () {
		fcLoadTexts();
		fcDefaultState();
	}
	void fcDefaultState(){
	}
	/// <summary>
	/// Clears the error 8.1 s after being started.
	/// </summary>
	IEnumerator someDelay(){

		yield return new WaitForSeconds(8.1f);

		StartCoroutine(fcClearOffError());
	}
	// Update is called once per frame
	void Update () {
	}
	
	public void fcLoadTexts(){
		warningText.text = "";
		warningInfoText.text = "";

		warning = ltLoad.ltl.fcGT("ui_warning");
		failure = ltLoad.ltl.fcGT("ui_failure");
		warningInfo = ltLoad.ltl.fcGT("ui_iner_damp");
	
	
	}

	public void fcActiveCheckSystemButton(){

	}  
	
	public void fcChechButtonSystems(){
	
	} 

	public void fcRedirectionButton(){
		//communicate
		if(onRedirectionButton != null){onRedirectionButton.SendMessage("fcExucuteFunctions");}
		
	}
	
	public void fcSetErrorPlaceCO2(string _errorPlace){
		errorPlace = ltLoad.ltl.fcGT(_errorPlace);
		fcSetError();
	}

	public void fcSetError(){

		warningText.color = Color.red;
		warningText.text = warning;
		warningInfoText.text = failure+" "+warningInfo;

	}
	/// <summary>
	/// Marks the screen done and hides the alarm button and slider. Stop, unlike mute, ends alarm
	/// playback.
	/// </summary>
	public IEnumerator fcClearOffError(){
		isDone = 1;
		alarmButton.SetActive(false);
		screenSlider.gameObject.SetActive(false);
		warningText.text = ltLoad.ltl.fcGT("ui_emergency_shutdown");
		warningInfoText.text = "";
		alarmAudioSource.Stop();
		systemErrorInfo.text = "";

		yield return null;
	}
	//increase co2 test
	IEnumerator screenSliderIncrease(){
		// Rises 0.02 per second, about 50 s from 0 to 1. The loop ends once the value reaches 1.
		while(co2SliderValue < 1f){
			co2SliderValue +=Time.deltaTime* 0.02f;
			screenSlider.value = co2SliderValue;
			//error in place
			if(co2SliderValue == 1f){break;}
			yield return null;
		}
	}
	
	//ok not in use for now
	//decrease co2 test
	IEnumerator decreseCo2Level(){
		// Falls 0.05 per second, about 19.5 s from 1 to co2MinValue. The error clears once the
		// value drops below it.
		while(co2SliderValue > co2MinValue){
			co2SliderValue -=Time.deltaTime* 0.05f;
			screenSlider.value = co2SliderValue;
			//error in place
			if(co2SliderValue < co2MinValue){
				StartCoroutine(fcClearOffError());
				break;
			}
			yield return null;
		}
	}
	//+! alarm sound !!!
	public void fcAlarmButton(){
		// Mute keeps the source playing, so unmuting resumes the alarm where it is. The button
		// label follows alarmOff.
		if(alarmOff == 0){
			alarmOff = 1;
			alarmAudioSource.mute = true;
			alarmButtonText.text = ltLoad.ltl.fcGT("ui_alarm")+"\n"+ltLoad.ltl.fcGT("off");
		}else{
			alarmOff = 0;
			alarmAudioSource.mute = false;
			alarmButtonText.text = ltLoad.ltl.fcGT("ui_alarm")+"\n"+ltLoad.ltl.fcGT("on");
		}
		//approve button - solution from unity forum for eventsystem about selecting buttons with mouse
		//needs unity 5 !!
		EventSystem.current.SetSelectedGameObject(null);
		
	}
	//DECONTAMINATION
	public void fcStartDecontamination(){

		// Guards against restarts. Only fcDecontaminationEnd clears the flag.
		if(decontaminationInProgress){return;}

		decontaminationInProgress = true; //needed on KEY
		//cleanrooms pannel sends the same messege to actual cleanroom controll 
		screenSlider.gameObject.SetActive(true);
		// Each run starts the bar from empty.
		co2SliderValue = 0f;
		StartCoroutine(fcDecontamination());
	}
	IEnumerator fcDecontamination(){
		//script on start
		if(onStart != null){onStart.SendMessage("fcExucuteFunctions");}
	
		//display down
		warningInfoText.text = "";
		systemErrorInfo.text = ltLoad.ltl.fcGT("ui_wait_cleaning");
		// Not awaited, so this rise keeps running alongside the one started below. After the first
		// second the bar climbs 0.04 per second: 0.02 + 0.98 / 0.04 ≈ 25.5 s in all.
		StartCoroutine(screenSliderIncrease());
		yield return new WaitForSeconds(1f);
		//increse after some time again
		yield return StartCoroutine(screenSliderIncrease());
	
		//bridge to messege
		//hide screenslider
		StartCoroutine(fcDecontaminationEnd());
		screenSlider.gameObject.SetActive(false);

	}
	
	IEnumerator fcDecontaminationEnd(){
		//after done
		yield return new WaitForSeconds(0.1f);
		systemErrorInfo.text = "";
		isDone = 1;
	
		if(onDone != null){onDone.SendMessage("fcExucuteFunctions");}
		warningInfoText.text = ltLoad.ltl.fcGT("ui_decon_ok");
		// Cleared last, so a new run can only begin after onDone has been notified.
		decontaminationInProgress = false;
	}

	//save and load
	void fcSaveGame(string _point){
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"isDone", isDone);

	}
	//load
	void fcLoadGame(string _point){	
		isDone = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"isDone", 0);

	}
}
