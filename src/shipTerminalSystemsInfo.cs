using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// Systems gauges screen. Failing gauges drift toward their limits, and a CO2 error shows a warning
/// with an alarm toggle.
/// </summary>
public class shipTerminalSystemsInfo : MonoBehaviour {
	public int isDone; //if executed , give 1 , use 0 if you wanna reset from 1
	public int computerState; //next execution will be done if is value compatible

	public Text energyText;
	public Text lifeSupportText;
	public Text CO2LevelText;
	public Text structuralIntegrityText;
	public Text pressureText;
	public Slider energySlider;
	public Slider CO2SLider;
	public Slider strucInteSlider;
	public Slider pressureSlider;


	public Text screenHeadLineText;
	public Text warningText;
	public Text warningInfoText;
	public Image highCO2;
	public Color highCO2COlor = new Color(1.0f, 0.0f,0.0f,1.0f);
	public Color originalCO2Color = new Color(1.0f, 1.0f,1.0f,0.0f);
	public float co2SliderValue;
	public Text co2Text;
	public Text CO2Index;
	public Text systemErrorInfo;
	public GameObject alarmButton;
	public Text alarmButtonText;

	public string errorPlace;
	public int alarmOff; //needs a save trigger

	//executed sound
	public AudioSource alarmAudioSource;
	//load
	public Transform  saveRoot;
	public string idX;
	public string idY;

	public GameObject corridorPanel;

	//other
	public float co2MinValue =0.025f; //enough for decon without triggering fail ,

	// Use this for initialization
	void Awake(){
		//save id by position
		idX = saveRoot.localPosition.x.ToString();
		//position.y
		idY = saveRoot.localPosition.y.ToString();
		
		
	}
	void Start () {

		
		fcLoadTexts();
		// Start only resets the sliders. The warning texts stay as set in the scene.
		fcSlidersDefaultState();
	}
	void fcDefaultState(){
		//not ac
		alarmButton.SetActive(false);
		//start texts
		warningText.text = ltLoad.ltl.fcGT("ui_syswor");
		warningText.color = Color.white;
		systemErrorInfo.text = "";
		warningInfoText.text = ltLoad.ltl.fcGT("ui_co2_ok");
	}
	IEnumerator someDelay(){
		
		yield return new WaitForSeconds(8.1f);

		StartCoroutine(fcClearOffError());
	}
	// Update is called once per frame
	void Update () {
	}
	
	public void fcLoadTexts(){
		energyText.text = ltLoad.ltl.fcGT("ui_energy");
		CO2LevelText.text = ltLoad.ltl.fcGT("ui_co2_level");
		structuralIntegrityText.text = ltLoad.ltl.fcGT("ui_struct_inte");
		pressureText.text = ltLoad.ltl.fcGT("ui_pressure");

	}

	public void fcSlidersDefaultState(){
		// Start points for the drift. Energy 0.82 to 0.1 at 0.02/s takes 36 s, CO2 0.2 to 1 at
		// 0.01/s takes 80 s, integrity 0.9 to 0.1 at 0.01/s takes 80 s, and pressure 1 to 0.1 at
		// 0.03/s takes 30 s.
		energySlider.value = 0.82f;

		CO2SLider.value = 0.2f;
		strucInteSlider.value = 0.9f;
		pressureSlider.value = 1f;

	}


	IEnumerator decreseEnergy(){
		// Ends only when the slider passes 0.1. The slider's range must reach that bound, or the
		// loop never exits. The same holds for the other gauges.
		while(energySlider.value > 0.1f){
			//reduce some value
			energySlider.value -=Time.deltaTime* 0.02f;

			//error in place
			yield return null;
		}
	}
	IEnumerator increaseCo2Level(){
		while(CO2SLider.value < 1f){
			//raise some value
			CO2SLider.value +=Time.deltaTime* 0.01f;
		
			//error in place
			yield return null;
		}
		
	}
	IEnumerator decreseStrucInte(){
		while(strucInteSlider.value > 0.1f){
			//reduce some value
			strucInteSlider.value -=Time.deltaTime* 0.01f;
			
			//error in place
			yield return null;
		}
	}
	IEnumerator decresePressure(){
		while(pressureSlider.value > 0.1f){
			//reduce some value
			pressureSlider.value -=Time.deltaTime* 0.03f;
			
			//error in place
			yield return null;
		}
	}



	public void fcDecreseSlidersValues(){

		// Values reset first. A second call while the gauges are still moving adds another set of
		// coroutines, so each gauge then moves at twice the rate.
		fcSlidersDefaultState();
		StartCoroutine(decreseEnergy());
		StartCoroutine(increaseCo2Level());
		StartCoroutine(decreseStrucInte());
		StartCoroutine(decresePressure());

	}

	public void fcSetErrorPlaceCO2(string _errorPlace){
		errorPlace = ltLoad.ltl.fcGT(_errorPlace);
		fcSetError();
		// The place is sent to the corridor panel even when fcSetError returned early.
		if(corridorPanel != null){corridorPanel.BroadcastMessage("fcSetPanelText",errorPlace);}
	}
	
	public void fcSetError(){
		// Once cleared, or loaded as done, the CO2 warning is never shown again.
		if(isDone == 1){return;}

		//select warning
		alarmButton.SetActive(true);
		warningText.text = ltLoad.ltl.fcGT("ui_warning");
		warningInfoText.text = ltLoad.ltl.fcGT("ui_warning_info_text_co2");
		systemErrorInfo.text = ltLoad.ltl.fcGT("ui_error_life_suport")+" "+errorPlace+".";
		//set high co2 red
		highCO2.color = highCO2COlor;
	}
	public IEnumerator fcClearOffError(){
		// Waits 8.1 s itself before clearing.
		yield return new WaitForSeconds(8.1f);
		isDone = 1;
		alarmButton.SetActive(false);
		warningText.text = ltLoad.ltl.fcGT("ui_syswor");
		warningText.color = Color.white;
		systemErrorInfo.text = "";
		warningInfoText.text = ltLoad.ltl.fcGT("ui_co2_ok");
		highCO2.color = originalCO2Color;

	}

	//+! alarm sound !!!
	public void fcAlarmButton(){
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




	//save and load
	void fcSaveGame(string _point){
		// The key is level + idX + idY + point + "isDone". A loaded 1 blocks fcSetError.
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"isDone", isDone);
		
	}
	//load
	void fcLoadGame(string _point){	
		isDone = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"isDone", 0);
		
	}
}
