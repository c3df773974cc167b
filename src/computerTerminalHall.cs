using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Terminal screen with one page of computersList visible at a time. Pages 4 to 8 also switch on
/// index 0, the status bars. The page index is what gets saved.
/// </summary>
public class computerTerminalHall : MonoBehaviour {
	//SCRIPT for terminal computers displays
	public int computerListIndex; //this index is passing to each of computerScreenSaveValues script to construct proper display name, this index is what you see.
	//1 = initialisation, 2 = main menu, 3 = services menu, 4 = navigation, 5 = damages menu, 6 = reports menu, 7 = diagnostics, 8 - diagnostics report, 9 = cg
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

	//nonSave
	public Transform terminalGlas; //get glass for changing order
	public bool terminalInteractive;
	//private
	private string localTimeTextTemp = "";
	private string earthTimeTextTemp = "";

	void OnDrawGizmos(){
		Gizmos.color = gizmoColor;
		Gizmos.DrawIcon(transform.position + new Vector3(-0.5f, 0.6f, 0.0f), "screen_black.png", false);
	}

	/// <summary>
	/// The save ids come from saveRoot's local x and y. Two terminals at the same local x and y
	/// share save keys.
	/// </summary>
	void Awake(){
		//find id by position
		//position.x
		idX = saveRoot.localPosition.x.ToString();
		//position.y
		idY = saveRoot.localPosition.y.ToString();

		// Runs in Awake, so the glass order is set before any Start. A missing "content/glass"
		// child makes Find return null and throws here.
		fcGlassOrder();
		terminalInteractive = false;
	}

	// Use this for initialization
	void Start () {

		//load texts
		fcLoadTexts();
		// Invoked by name once a second from the first frame. Renaming fcGetSystemTime silently
		// stops the clocks.
		InvokeRepeating("fcGetSystemTime",0f,1f);
		// Must follow fcLoadTexts. Offline only turns the text red and keeps the "ui_sys_off" text
		// loaded there.
		fcSetScreenOffLine();

	}

	// Update is called once per frame
	void Update () {

	}
	void fcGlassOrder(){
		terminalGlas = transform.Find("content/glass");
		terminalGlas.	GetComponent<Renderer>().sortingOrder = 100;
	}
	public void fcSetScreenOffLine(){
		fcSelectComputer(1);
		baseInfoText.color = Color.red;
	}
	public void fcSetScreenPowerSavingMode(){
		fcSelectComputer(1);
		baseInfoText.color = Color.white;
		baseInfoText.text = ltLoad.ltl.fcGT("ui_sys_on_power_saving");
	}
	public void fcSetScreenInitialization(){

		fcSelectComputer(1);
		baseInfoText.text = ltLoad.ltl.fcGT("ui_sys_init");
		baseInfoText.color = Color.white;
	}
	public void SelectTerminalScene(int _index){
		fcSelectComputer(_index);
	}

	/// <summary>
	/// Earth time is local time shifted by 18:25:17. For example, 10:00:00 local shows as 04:25:17.
	/// Rebuilding from the Now fields drops fractions of a second.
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
	/// Hides every non-null page, then shows _index. _index must be a valid index with a non-null
	/// page, or the call throws.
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
	/// <summary>
	/// Broadcasts to this object and all its children. DontRequireReceiver means no error when
	/// nothing handles setInteraction.
	/// </summary>
	void interactionInputOn(){
		terminalInteractive = true;
		transform.BroadcastMessage("setInteraction",terminalInteractive,SendMessageOptions.DontRequireReceiver);
	}
	void interactionInputOff(){
		terminalInteractive = false;
		transform.BroadcastMessage("setInteraction",terminalInteractive,SendMessageOptions.DontRequireReceiver);
	}
	void fcLoadTexts(){
		localTimeTextTemp = ltLoad.ltl.fcGT("ui_time_loc");
		earthTimeTextTemp = ltLoad.ltl.fcGT("ui_time_ear");
		starDateText.text = ltLoad.ltl.fcGT("ui_stardate");
		baseInfoText.text = ltLoad.ltl.fcGT("ui_sys_off");
	}
	void fcSaveGame(string _point){
		// The key is level name + idX + idY + save point + "menuindex", so each terminal, level
		// and point keeps its own page.
		PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + _point+"menuindex", computerListIndex);
	}
	void fcLoadGame(string _point){
		//load index all time except index 0 and 4
		computerListIndex = PlayerPrefs.GetInt(Application.loadedLevelName +idX + idY + _point + "menuindex", 0);
		// Only 0 is filtered. That is also the default for a missing key, and it leaves the
		// current page shown. Any other stored index, including 4, reopens that page.
		if(computerListIndex != 0){//filter
			SelectTerminalScene(computerListIndex);
		}
		
	}
}
