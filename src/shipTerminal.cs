using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Ship terminal variant. It starts on page 0 instead of offline.
/// </summary>
public class shipTerminal : MonoBehaviour {
	//SCRIPT for ship terminal displays
	public int computerListIndex; //this index is passing to each of computerScreenSaveValues script to construct proper display name, this index is what you see.
	//1 = initialisation, 2 = main menu, 3 = services menu, 4 = navigation, 5 = damages menu
	public GameObject[] computersList; //off all list
	public Text starDateText;
	public Text localTimeText;
	public Text earthTimeText;
	public System.DateTime earthTime;
	public Text baseInfoText;
	public CanvasGroup displayCanvas;
	//SAVING STATE
	public Color gizmoColor = new Color(0.0f,0.0f,0.0f,1.0f);
	public string idX;
	public string idY;
	public Transform saveRoot;
	//private
	private string localTimeTextTemp = "";
	private string earthTimeTextTemp = "";
	
	void OnDrawGizmos(){
		Gizmos.color = gizmoColor;
		Gizmos.DrawIcon(transform.position + new Vector3(-0.5f, 0.6f, 0.0f), "screen_black.png", false);
	}
	
	void Awake(){
		//find id by position
		//position.x
		idX = saveRoot.localPosition.x.ToString();
		//position.y
		idY = saveRoot.localPosition.y.ToString();

	}
	
	// Use this for initialization
	void Start () {
		
		//load texts
		fcLoadTexts();
		InvokeRepeating("fcGetSystemTime",0f,1f);

		// Must follow fcLoadTexts, because initialization blanks the "ui_sys_off" text loaded
		// there.
		fcSetScreenInitialization();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void fcSetScreenOffLine(){
		fcSelectComputer(1);
		baseInfoText.color = Color.red;
	}
	public void fcSetScreenInitialization(){
		// Index 0 is the status-bars page. Selecting it shows only that page.
		fcSelectComputer(0);
		baseInfoText.text = "";
		baseInfoText.color = Color.white;
	}
	public void SelectTerminalScene(int _index){
		fcSelectComputer(_index);
	}
	
	/// <summary>
	/// Same 18:25:17 shift as the hall terminal: 23:40:00 local shows as 18:05:17.
	/// </summary>
	void fcGetSystemTime(){
		//local time
		localTimeText.text = localTimeTextTemp+System.DateTime.Now.ToString("HH:mm:ss");
		//earth time
		//add 18h 25 m 17s
		System.DateTime now = System.DateTime.Now;
		earthTime = new System.DateTime(now.Year,now.Month,now.Day,
		                                now.Hour,now.Minute,now.Second);
		earthTime = earthTime.AddHours(18);
		earthTime = earthTime.AddMinutes(25);
		earthTime = earthTime.AddSeconds(17);
		earthTimeText.text = earthTimeTextTemp+earthTime.ToString("HH:mm:ss");
	}
	
	/// <summary>
	/// Hides every non-null page, then shows _index. An out-of-range index or a null page throws.
	/// Pages 4 to 8 also keep page 0 on.
	/// </summary>
	public void fcSelectComputer(int _index){
		
		computerListIndex = _index;
		for (int i=0; i < computersList.Length; i++) {
			if(computersList[i] != null){
				computersList[i].SetActive(false);
			}
			
		}
		
		//set on the right one
		computersList[_index].SetActive(true);
		//to every display
		if(_index == 4){
			computersList[0].SetActive(true);//set boteh status bars
		}
		if(_index == 5){
			computersList[0].SetActive(true);//set boteh status bars
		}
		if(_index == 5){
			computersList[0].SetActive(true);//set boteh status bars
		}
		if(_index == 6){
			computersList[0].SetActive(true);//set boteh status bars
		}
		if(_index == 7){
			computersList[0].SetActive(true);//set boteh status bars
		}
		if(_index == 8){
			computersList[0].SetActive(true);//set boteh status bars
		}
		
	}

	void fcLoadTexts(){
		localTimeTextTemp = ltLoad.ltl.fcGT("ui_time_loc");
		earthTimeTextTemp = ltLoad.ltl.fcGT("ui_time_ear");
		starDateText.text = ltLoad.ltl.fcGT("ui_stardate");
		baseInfoText.text = ltLoad.ltl.fcGT("ui_sys_off");
	}
	void fcSaveGame(string _point){
		// Key layout matches the hall terminal: level + idX + idY + point + "menuindex".
		PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + _point+"menuindex", computerListIndex);
	}
	void fcLoadGame(string _point){
		//load index all time except index 0 and 4
		computerListIndex = PlayerPrefs.GetInt(Application.loadedLevelName +idX + idY + _point + "menuindex", 0);
		// A stored or default 0 keeps the page set in Start.
		if(computerListIndex != 0){//filter
			SelectTerminalScene(computerListIndex);
		}
		
	}
}
