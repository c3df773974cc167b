/*
 * Drives several in-game computer screens built on Unity UI: a table that switches which screen
 * object is visible while two clocks tick, a crew roster with simulated vital signs and a timed
 * disconnect sequence, a boot text screen, a paged story reader, and a CO2 diagnostic panel with
 * an alarm that can be muted. Texts come from string keys through ltLoad.ltl.fcGT, and timed
 * changes run through InvokeRepeating or coroutines. The four classes that save data build
 * PlayerPrefs keys from the scene name, the saveRoot local x and y captured in Awake, a save-point
 * string and a field suffix.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

/// <summary>
/// Switches which child screen in computersList is visible, keeps the local and shifted clocks
/// ticking, and forwards interaction on/off to its children; computerListIndex is the only value it
/// saves.
/// </summary>
public class computerTable : MonoBehaviour {

	public bool	terminalInteractive;

	/// <summary>
	/// Index last passed to fcSelectComputer; written by fcSaveGame and reselected by fcLoadGame.
	/// </summary>
	public int	computerListIndex = 0;
	/// <summary>
	/// Slots may be null and are skipped when hiding, but any index passed to fcSelectComputer must
	/// point at a non-null slot, and slot 0 must exist for indices 4 and 6.
	/// </summary>
	public GameObject[]	computersList;
	
	public GraphicRaycaster	canvasUI;

	public Text	starDateText;
	public Text	localTimeText;
	public Text	earthTimeText;
	/// <summary>
	/// Rebuilt every second by fcGetSystemTime from the current local time plus a fixed offset.
	/// </summary>
	public DateTime earthTime=new DateTime();

	public Text baseInfoText;
	
	public Color	gizmoColor			= new Color(1f,0f,0f,0.35f);

	public Transform	saveRoot;

	/// <summary>
	/// Position-based ids that keep the PlayerPrefs keys of tables in the same scene apart.
	/// </summary>
	public string	idX;
	public string	idY;

	/// <summary>
	/// Label prefixes read once in fcLoadTexts and prepended on each clock tick.
	/// </summary>
	private string	localTimeTextTemp;
	private string	earthTimeTextTemp;

	public int editorScreen;
	
	
	/// <summary>
	/// Only draws an icon above the object in the Scene view; it has no effect in play.
	/// </summary>
	void OnDrawGizmos(){ //для отработки в редакторе
		Gizmos.color = gizmoColor;
		Gizmos.DrawIcon(gameObject.transform.position + new Vector3(-0.5f, 0.6f, 0), "screen_black.png", false);
	}
	
	/// <summary>
	/// Runs before Start, so the ids exist before anything builds a save key from them.
	/// </summary>
	void Awake(){ idX = saveRoot.localPosition.x.ToString(""); idY = saveRoot.localPosition.y.ToString("");}
	
	/// <summary>
	/// Texts must be loaded first because fcGetSystemTime runs at once (delay 0) and then every
	/// second, prepending the cached prefixes.
	/// </summary>
	void Start () {
		fcLoadTexts();
		
		InvokeRepeating("fcGetSystemTime", 0, 1);
		// Start ends on slot 1 with the info text in red.
		fcSetScreenOffLine();
	}
	//--------------------------------------
	void Update () {
		
	}
	//--------------------------------------
	public void fcScreenInEditor(int _index){
		// 0 shows the offline screen; 1 shows slot 4, which fcSelectComputer pairs with slot 0;
		// any other value changes nothing.
		if (_index == 0){		fcSetScreenOffLine(); }
		if (_index == 1){		fcSelectComputer(4); }
	}
	public void fcSetIndexEditorScreen(int _index){ editorScreen = _index; fcScreenInEditor(editorScreen); }
	public void fcSetScreenOffLine(){ 
		fcSelectComputer(1);
		baseInfoText.color = Color.red;
	}
	public void fcSetScreenPowerSavingMode(){ 
		fcSelectComputer(1);
		baseInfoText.color = Color.white;
		baseInfoText.text = ltLoad.ltl.fcGT("ui_sys_on_power_saving"); 
	}
	public void fcShowDataRecoveryDone(){ 
		fcSelectComputer(1);
		baseInfoText.color = Color.white;
		baseInfoText.text = ltLoad.ltl.fcGT("ui_data_recovered"); 
	}
	
	public void clearText(){ baseInfoText.text = string.Empty; }
	
	/// <summary>
	/// 1 hides every non-null screen, any other value shows all of them at once; computerListIndex
	/// is left unchanged.
	/// </summary>
	public void fcBlackScreen(int _index){ 
		bool	onOff;
		if (_index == 1){ onOff = false; } else { onOff = true; }
		
		for (int i=0; i < computersList.Length; ++i) {
			if (computersList[i] != null) { computersList[i].SetActive(onOff); }
		}
	}
	
	public void SelectTerminalScene(int _index) { fcSelectComputer(_index); }
	
	/// <summary>
	/// Example: at local 10:00:00 the earth clock reads 04:25:17, since adding 18:25:17 rolls past
	/// midnight and only the time of day is printed.
	/// </summary>
	void fcGetSystemTime(){
		localTimeText.text = localTimeTextTemp + DateTime.Now.ToString("HH:mm:ss");
		
		DateTime now = DateTime.Now;
		// Copying the fields drops the milliseconds, so the shifted time moves in whole seconds.
		earthTime = new DateTime(now.Year, now.Month, now.Day,
			now.Hour, now.Minute, now.Second);

		earthTime = earthTime.AddHours(18);
		earthTime = earthTime.AddMinutes(25);
		earthTime = earthTime.AddSeconds(17);
		earthTimeText.text = earthTimeTextTemp + earthTime.ToString("HH:mm:ss");
	}
	
	
	/// <summary>
	/// Hides every non-null screen, then shows the chosen one, so one slot is active afterwards
	/// except for 4 and 6, which also turn on slot 0 as a shared layer. Throws if _index is outside
	/// the array or the slot is null.
	/// </summary>
	public void fcSelectComputer(int _index){
		computerListIndex = _index;
		
		for (int i=0; i < computersList.Length; ++i) {
			if (computersList[i] != null) { computersList[i].SetActive(false); }
		}
		
		computersList[_index].SetActive(true);
		
		if (_index == 4) {	computersList[0].SetActive(true); }
		if (_index == 6) {	computersList[0].SetActive(true); }
		
	}
	
	/// <summary>
	/// Raises the pixel density of dynamically created text on the canvas holding canvasUI; expects
	/// a CanvasScaler on that same object.
	/// </summary>
	public void fcChangeCanvasScaler(){
		CanvasScaler scaler = canvasUI.gameObject.GetComponent<CanvasScaler>();
		scaler.dynamicPixelsPerUnit = 1.5f;
	}
	
	/// <summary>
	/// The broadcast reaches setInteraction on this object and its children, for example
	/// computerTerminalCO2.setInteraction; DontRequireReceiver keeps it silent when nothing
	/// listens.
	/// </summary>
	void interactionInputOn(){ terminalInteractive = true;
		gameObject.transform.BroadcastMessage("setInteraction", terminalInteractive, SendMessageOptions.DontRequireReceiver);
	}
	
	void interactionInputOff(){ terminalInteractive = false;
		gameObject.transform.BroadcastMessage("setInteraction", terminalInteractive, SendMessageOptions.DontRequireReceiver);
	}

	
	void fcLoadTexts(){
		localTimeTextTemp = ltLoad.ltl.fcGT("ui_time_loc");
		earthTimeTextTemp = ltLoad.ltl.fcGT("ui_time_ear");
		starDateText.text = ltLoad.ltl.fcGT("ui_stardate");

		baseInfoText.text = ltLoad.ltl.fcGT("ui_sys_off");
	}
	
	void fcSaveGame(string _point){
		// Key is scene name + idX + idY + save point + field name, so each table and save point
		// gets its own slot.
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"computerListIndex", computerListIndex);
	}
	void fcLoadGame(string _point){
		computerListIndex = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"computerListIndex");
		// A missing key reads as 0, and 0 or 1 leave the screen as it was; only higher indices are
		// reselected.
		if (computerListIndex > 1){ fcSelectComputer(computerListIndex); }
	}
}
//-----------------------------------------------------	
//-----------------------------------------------------
//-----------------------------------------------------
//------------------computerTableHybernationCrewList-----------------
public class computerTableHybernationCrewList : MonoBehaviour {

	/// <summary>
	/// Saved per save point; once 1, fcSetError returns at once.
	/// </summary>
	public int	isDone = 0;

	public int computerState = 0;

	/// <summary>
	/// 1 while the disconnect sequence runs; left/right navigation is ignored until fcFailureLife
	/// sets it back to 0.
	/// </summary>
	public int failuring = 0;
	
	public Text	screenHeadLineText;

	public Text	occupationText;
	public Text	nameText;
	public Text	ageText;
	public Text	numberText;

	public GameObject openChamberButton;
	public Text openButtonText;
	public GameObject disconnectButton;
	public Text disconnectButtonText;
	
	public Text disconnectError;
	public Text disconnectErrorInfo;
	
	public Transform saveRoot;
	public string idX;
	public string idY;
	
	/// <summary>
	/// Prefixes read in fcLoadTexts; each displayed line is prefix + ": " + value.
	/// </summary>
	public string occupationTextBase;
	public string nameTextBase;
	public string ageTextBase;
	public string numberTextBase;
	
	public Text pulseText;
	public Text pressureText;
	public Text brainText;
	
	public string pulseTextBase;
	public string pressureTextBase;
	public string brainTextBase;
	
	public string	emptyChamber;
	/// <summary>
	/// Last generated readings as display strings, kept between ticks so fcRandomLifeFunctions can
	/// change each one independently.
	/// </summary>
	public string pulseRandom;
	public string presureRandom;
	public string brainRandom;
	public string disconnectErrorText;
	public string disconnectErrorInfoText;

	/// <summary>
	/// Key stems parallel to crewList: entry i is filled from stem + "_name", "_occupation", "_age"
	/// and "_number". crewList must be at least as long, since the loop runs over
	/// crewListIndex.Length.
	/// </summary>
	public string[]	crewListIndex;
	public Person[]	crewList;

	public GameObject	corridorPanel;

	/// <summary>
	/// Position of the shown person in both arrays; the arrow methods keep it within
	/// 0..crewListIndex.Length-1.
	/// </summary>
	public int crewIndex = 0;

	public Transform onOpenChamber;
	
	public Transform onDisconnectChamber;
	
[System.Serializable]
public class Person{
	public string occupation;
	public string name;
	public string age;
	public string number;

	public string pulse;
	public string pressure;
	public string brain;
	
	/// <summary>
	/// 1 once the chamber has been disconnected; the person then shows error texts instead of data.
	/// </summary>
	public int isDisconnect=0;
}
	
	void Awake(){idX = saveRoot.localPosition.x.ToString(""); idY = saveRoot.localPosition.y.ToString("");}
	
	/// <summary>
	/// Order matters: prefixes must exist before the roster is shown, and fcLoadCrewList ends by
	/// showing the person at crewIndex; vitals then refresh every 3 seconds starting immediately.
	/// </summary>
	void Start () {
		fcLoadTexts();
		fcDefaultState();
		fcLoadCrewList();
		
		InvokeRepeating("fcRandomLifeFunctions", 0, 3);
	}
	
	void fcDefaultState(){

	}
	//--------------------------------------
	void Update () {
		
	}
	//----------------ТЕКСТ--------------------
	public void fcLoadTexts(){
		screenHeadLineText.text = ltLoad.ltl.fcGT("ui_crew_list");
		
		occupationTextBase = ltLoad.ltl.fcGT("ui_crew_occupation");
		nameTextBase = ltLoad.ltl.fcGT("ui_crew_name");
		ageTextBase = ltLoad.ltl.fcGT("ui_crew_age");
		numberTextBase = ltLoad.ltl.fcGT("ui_crew_number");
		
		pulseTextBase = ltLoad.ltl.fcGT("ui_crew_pulse");
		pressureTextBase = ltLoad.ltl.fcGT("ui_crew_pressure");
		brainTextBase = ltLoad.ltl.fcGT("ui_crew_temper");
		
		emptyChamber = ltLoad.ltl.fcGT("ui_empty_chamber");
		
		openButtonText.text = ltLoad.ltl.fcGT("ui_open");
		disconnectButtonText.text = ltLoad.ltl.fcGT("ui_disconnect");
		
		disconnectErrorText = ltLoad.ltl.fcGT("ui_un_error");
		disconnectErrorInfoText = ltLoad.ltl.fcGT("ui_farilure_life");
		disconnectError.text = string.Empty;
		disconnectErrorInfo.text = string.Empty;
		
		
	}
	public void fcSetError(){
		if (isDone == 1){ return; }
		
	}
	//--------------------------КОМАНДА!?!!----------------------
	public void fcLoadCrewList(){
		
		// An empty name means an empty chamber: the other fields are blanked and their lookups
		// skipped.
		for (int i=0; i < crewListIndex.Length; i++) 
			{
				crewList[i].name = ltLoad.ltl.fcGT(crewListIndex[i]+"_name");
				
				if (crewList[i].name == string.Empty){
					crewList[i].name = string.Empty;
					crewList[i].age = string.Empty;
					crewList[i].number = string.Empty;
					
					crewList[i].pulse = string.Empty;
					crewList[i].pressure = string.Empty;
					crewList[i].brain = string.Empty;
				}
				
				if (crewList[i].name != string.Empty){
					crewList[i].occupation = ltLoad.ltl.fcGT(crewListIndex[i]+"_occupation");
					crewList[i].name = ltLoad.ltl.fcGT(crewListIndex[i]+"_name");
					crewList[i].age = ltLoad.ltl.fcGT(crewListIndex[i]+"_age");
					crewList[i].number = ltLoad.ltl.fcGT(crewListIndex[i]+"_number");
				}
			}
		fcSelectPerson();
	}
	public void fcSelectInCrewLeft(){
		// Blocked at the first entry and while failuring is 1.
		if (crewIndex > 0 && failuring == 0){
			crewIndex -= 1;
			fcSelectPerson();
		}
	}
	public void fcSelectInCrewRight(){
		if (crewIndex < crewListIndex.Length-1 && failuring == 0){
			crewIndex += 1;
			fcSelectPerson();
		}
	}
	
	/// <summary>
	/// Fresh vitals are rolled on every selection; integer Random.Range excludes the upper bound,
	/// so pulse is 20–24, pressure 50–59 over 30–34 and the last value 28–31 °C.
	/// </summary>
	void fcSelectPerson(){
		nameText.text = crewList[crewIndex].name;
		openChamberButton.SetActive(false);
		
		if (crewList[crewIndex].isDisconnect == 0){
			disconnectButton.SetActive(true);
			
			pulseRandom = UnityEngine.Random.Range(20, 25)+string.Empty;
			presureRandom = UnityEngine.Random.Range(50, 60) +"/" + UnityEngine.Random.Range(30, 35);
			brainRandom = UnityEngine.Random.Range(28, 32) + "°C";

			occupationText.text = occupationTextBase + ": " + crewList[crewIndex].occupation;
			ageText.text = ageTextBase + ": " + crewList[crewIndex].age;
			numberText.text = numberTextBase + ": " + crewList[crewIndex].number;
			pulseText.text = pulseTextBase + ": " + pulseRandom;
			pressureText.text = pressureTextBase + ": " + presureRandom;
			brainText.text = brainTextBase + ": " + brainRandom;
			
			disconnectError.text = string.Empty;
			disconnectErrorInfo.text = string.Empty;
			
		}else{
			disconnectButton.SetActive(false);
			
			disconnectError.text = disconnectErrorText;
			disconnectErrorInfo.text = disconnectErrorInfoText;
			
			fcClearPersonalInfo();
		}

		// Runs last so an empty chamber overrides whatever the branches above showed: data
		// cleared, open button shown, disconnect button hidden.
		fcEmptyChamber();
	}
	void fcEmptyChamber(){
		if (crewList[crewIndex].name == string.Empty){
			fcClearPersonalInfo();
			
			openChamberButton.SetActive(true);
			disconnectButton.SetActive(false);
		}
	}
	
	void fcClearPersonalInfo(){
		occupationText.text = string.Empty;
		ageText.text = string.Empty;
		numberText.text = string.Empty;
		
		pulseText.text = string.Empty;
		pressureText.text = string.Empty;
		brainText.text = string.Empty;
	}

	public void fcOpenChamber(){
		// SendMessage without options logs an error if onOpenChamber has no fcExucuteFunctions
		// receiver.
		if (onOpenChamber != null) { onOpenChamber.SendMessage("fcExucuteFunctions"); }
		}
	
	/// <summary>
	/// The flag stays on the Person entry, so returning to this crew member later shows the error
	/// texts at once through fcSelectPerson.
	/// </summary>
	public void fcDisconnectChamber(){ 
		disconnectButton.SetActive(false);
		
		crewList[crewIndex].isDisconnect = 1;
		failuring = 1;
		fcClearPersonalInfo();
		StartCoroutine(fcFailureLife());
	}
	
	/// <summary>
	/// Shows the error after 1 s and its detail 2.5 s later, then unlocks navigation, about 3.5 s
	/// in total.
	/// </summary>
	IEnumerator fcFailureLife(){
		yield return new WaitForSeconds(1); 
		disconnectError.text = disconnectErrorText;
		
		yield return new WaitForSeconds(2.5f); 
		disconnectErrorInfo.text = disconnectErrorInfoText;
		failuring = 0;
	}
	
	
	
	void fcRandomLifeFunctions(){
		
		// Each reading changes on its own: pulse with odds 1 in 4 (Range(0,4) gives 0–3), the
		// other two 1 in 3, per 3-second tick.
		if (UnityEngine.Random.Range(0, 4) == 1){
			pulseRandom = UnityEngine.Random.Range(20, 25)+string.Empty;
		}
		if (UnityEngine.Random.Range(0, 3) == 1){
			presureRandom = UnityEngine.Random.Range(50, 60) +"/" + UnityEngine.Random.Range(30, 35);
		}
		if (UnityEngine.Random.Range(0, 3) == 1){
			brainRandom = UnityEngine.Random.Range(28, 32) + "°C";
		}
		
		// Disconnected people keep blank vitals; empty chambers are blanked again by
		// fcEmptyChamber right after.
		if (crewList[crewIndex].isDisconnect == 0){
			pulseText.text = pulseTextBase + ": " + pulseRandom;
			pressureText.text = pressureTextBase + ": " + presureRandom;
			brainText.text = brainTextBase + ": " + brainRandom;
		}
		
		fcEmptyChamber();
	}


// сохранение	
	void fcSaveGame(string _point){
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"isDone", isDone);
	}
	void fcLoadGame(string _point){
		isDone = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"isDone", 0);
	}
}
//-------------------------------------
//-------------------computerTableLoadingScreen----------------
public class computerTableLoadingScreen : MonoBehaviour {

	public Text startBootingText;
	
	void Start () {
		
	}
	
	void Update () {
		
	}

	/// <summary>
	/// Shows the first status text, then after 5 seconds replaces it with the second.
	/// </summary>
	IEnumerator fcStartBooting(){
		startBootingText.color = Color.white;
		startBootingText.text = ltLoad.ltl.fcGT("ui_sys_init");
		
		yield return new WaitForSeconds(5);
		
		startBootingText.text = ltLoad.ltl.fcGT("ui_sys_rest_interface");
	}
	
	public void fcSetScreenPowerSavingMode(){ 
		startBootingText.color = Color.white;
		startBootingText.text = ltLoad.ltl.fcGT("ui_sys_on_power_saving");	}
	
	public void clearText(){ startBootingText.text = string.Empty; }
	
	/// <summary>
	/// Appends ". " three times half a second apart, e.g. "Init" becomes "Init. . . " after about
	/// one second.
	/// </summary>
	IEnumerator fcLoadingString(){
		startBootingText.text = startBootingText.text + ". ";
		yield return new WaitForSeconds(0.5f);
		startBootingText.text = startBootingText.text + ". ";
		yield return new WaitForSeconds(0.5f);
		startBootingText.text = startBootingText.text + ". ";
	}
}
//---------------------------------------------	
//---------------------------------------------	
//--------------------------------STOTY TEXT----------------
public class storyText : MonoBehaviour {
	
	public int isDone;

	public int computerState;

	public string logBookTextId;
	public string notificationsTextId;
	public string messageTextId;
	public string noteTextId;
	
	public Text	storyTextLong;
	public Text	baseInfoErrorText;

	public string baseInfoErrorTextString;
	public string errorProcessing;
	
	public Button[]	menuButtons;
	public Text[]	menuTexts;
	
	/// <summary>
	/// Per-page state indexed like the menu (0 notifications, 1 messages, 2 notes, 3 logbook, 4
	/// utilities): 0 shows baseInfoErrorTextString, 1 means the page has text, 2 shows
	/// errorProcessing. Needs at least five entries.
	/// </summary>
	public int[] menuContent;
	
	public int menuIndex;
	
	public Color menuColor;
	public Color menuSelectedColor;

	public AudioSource	alarmAudioSource;
	
	public Transform saveRoot;
	public string idX;
	public string idY;

	void Awake(){ idX = saveRoot.localPosition.x.ToString(""); idY = saveRoot.localPosition.y.ToString("");}

	void Start () {
		// Marking the utilities page with 2 makes it show the processing error whenever it is
		// opened.
		menuContent[4] = 2;
		fcLoadTexts();
		fcDefaultState();
	}
	
	void fcDefaultState(){
		fcClearAll();
	}
	//--------------------------------------
	void Update () {
		
	}
	//--------------------------------------
	public void fcSelectMenuPage(int _index){ 
		// fcClearAll resets the colour of the previously selected button before menuIndex changes;
		// the page method then recolours and reloads its stored text.
		fcClearAll();
		
		menuIndex = _index;
		if (menuIndex == 0){	fcNotificationPage(notificationsTextId); }
		if (menuIndex == 1){	fcMessagePage(messageTextId); }
		if (menuIndex == 2){	fcNotePage(noteTextId); }
		if (menuIndex == 3){	fcLogBookPage(logBookTextId); }
		if (menuIndex == 4){	fcUtilityPage(); }
		
		// Checked after the page method, so a page that just received text (content 1) shows no
		// error line.
		if (menuContent[menuIndex] == 0){	baseInfoErrorText.text = baseInfoErrorTextString; }
		if (menuContent[menuIndex] == 2){	baseInfoErrorText.text =  errorProcessing; }
	}

	/// <summary>
	/// Paints every button with menuColor, highlights the current one, and broadcasts that button
	/// as fcSetFirstSelectedButton to saveRoot and its children.
	/// </summary>
	void fcSelectColorMenuPage(){
		for (int i=0; i < menuButtons.Length; i++) { menuButtons[i].image.color = menuColor; }
		
		menuButtons [menuIndex].image.color = menuSelectedColor;
		saveRoot.BroadcastMessage("fcSetFirstSelectedButton", menuButtons[menuIndex].gameObject);
	}
	//--------------------------------------
	public void fcSetStoryText(string _id){ 
		storyTextLong.fontStyle = FontStyle.Normal;
		storyTextLong.alignment = TextAnchor.UpperLeft;
		
		storyTextLong.text = ltLoad.ltl.fcGT(_id);
		// Each text setter records its id, marks its page as filled (content 1), sets isDone and
		// moves menuIndex, but does not recolour buttons.
		logBookTextId = _id;
		isDone = 1;
		menuContent[3] = 1;
		
		menuIndex = 3;
	}
	public void fcSetNotificationText(string _id){ 
		storyTextLong.alignment = TextAnchor.MiddleCenter;
		
		storyTextLong.text = ltLoad.ltl.fcGT(_id);
		notificationsTextId = _id;
		isDone = 1;
		menuContent[0] = 1;
		
		menuIndex = 0;
	}
	public void fcSetMessageText(string _id){ 
		storyTextLong.alignment = TextAnchor.UpperLeft;
		
		storyTextLong.text = ltLoad.ltl.fcGT(_id);
		messageTextId = _id;
		isDone = 1;
		menuContent[1] = 1;
		
		menuIndex = 1;
	}
	public void fcSetNoteText(string _id){ 
		storyTextLong.fontStyle = FontStyle.Normal;
		storyTextLong.alignment = TextAnchor.UpperLeft;
		
		storyTextLong.text = ltLoad.ltl.fcGT(_id);
		noteTextId = _id;
		isDone = 1;
		menuContent[2] = 1;
		
		menuIndex = 2;
	}
	//---------------------------
	void fcLogBookPage(string _id){
		logBookTextId = _id;
		
		menuIndex = 3;
		fcSelectColorMenuPage();
		// An empty id leaves the page blank, so the menuContent check afterwards decides what is
		// shown.
		if (logBookTextId != string.Empty){ fcSetStoryText(logBookTextId); }
	}
	
	void fcNotificationPage(string _id){ 
		notificationsTextId = _id;
		
		menuIndex = 0;
		fcSelectColorMenuPage();
		if (notificationsTextId != string.Empty){ fcSetNotificationText(notificationsTextId); }
	}
	
	void fcMessagePage(string _id){ 
		messageTextId = _id;
		
		menuIndex = 1;
		fcSelectColorMenuPage();
		if (messageTextId != string.Empty){ fcSetMessageText(messageTextId); }
	}
	
	void fcNotePage(string _id){ 
		noteTextId = _id;
		
		menuIndex = 2;
		fcSelectColorMenuPage();
		if (noteTextId != string.Empty){ fcSetNoteText(noteTextId); }
	}
	
	void fcUtilityPage(){
		menuIndex = 4;
		fcSelectColorMenuPage();
	}
	
	public void fcLoadTexts(){ //-----------текст------
		menuTexts[0].text = ltLoad.ltl.fcGT("ui_notifications");
		menuTexts[1].text = ltLoad.ltl.fcGT("ui_messages");
		menuTexts[2].text = ltLoad.ltl.fcGT("ui_notes");
		menuTexts[3].text = ltLoad.ltl.fcGT("ui_logbook");
		menuTexts[4].text = ltLoad.ltl.fcGT("ui_utilities");
		
		baseInfoErrorTextString = ltLoad.ltl.fcGT("ui_data_corrupted");
		errorProcessing = ltLoad.ltl.fcGT("ui_error_proces");
		
	}
	
	/// <summary>
	/// Must run before menuIndex changes so the old button loses its highlight.
	/// </summary>
	void fcClearAll(){
		menuButtons [menuIndex].image.color = menuColor;
		baseInfoErrorText.text = string.Empty;
		storyTextLong.text = string.Empty;
	}
	
	void fcSaveGame(string _point){
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"isDoneStory", isDone);
		// Of the page ids, the logbook id is the one written; the others keep whatever values they
		// have when fcLoadGame runs.
		PlayerPrefs.SetString(Application.loadedLevelName+idX+idY+_point+"isDoneStoryID", logBookTextId);
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"menuIndex", menuIndex);
	}
	void fcLoadGame(string _point){
		isDone = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"isDoneStory", 0);
		if (isDone == 1){ 
			menuIndex = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"menuIndex", 0);
			logBookTextId = PlayerPrefs.GetString(Application.loadedLevelName+idX+idY+_point+"isDoneStoryID", logBookTextId);
			// Reopening the saved page goes through fcSelectMenuPage, so its text and button
			// highlight are rebuilt.
			fcSelectMenuPage(menuIndex);
		}
	}
}
//---------------------------------------------	
//--------------------computerTerminalCO2------------------
public class computerTerminalCO2 : MonoBehaviour {
	
	/// <summary>
	/// Set to 1 by fcClearOffError and saved; once 1, fcSetError does nothing, so a cleared fault
	/// cannot return.
	/// </summary>
	public int	isDone= 0;
		
	public int computerState = 0;
	
	public Text	screenHeadLineText;
	
	public Text	warningText;
	public Text	warningInfoText;

	public Slider	CO2SLider;

	public Image	highCO2;
	public Color	highCO2COlor;
	public Color	originalCO2Color;
	
	/// <summary>
	/// Resting slider value; the warning colour resets when the level drops below four times this,
	/// 0.1 at the default.
	/// </summary>
	public float	co2MinValue	= 0.025f;
	public float	co2SliderValue;
	public Text	co2Text;
	public Text	CO2Index;
	
	public Text	systemErrorInfo;

	public GameObject alarmButton;
	public Text alarmButtonText;
	
	public string	errorPlace;
	public int alarmOff = 0;
	public AudioSource	alarmAudioSource;
	
	public bool	terminalInteractive;

	public Transform saveRoot;
	public string idX;
	public string idY;
	

	public GameObject	corridorPanel;
	
	void Awake(){idX = saveRoot.localPosition.x.ToString(""); idY = saveRoot.localPosition.y.ToString("");}
	
	void Start(){
		// Captured before any error can recolour highCO2, so decreseCo2Level can restore it.
		originalCO2Color = highCO2.color;
		fcLoadTexts();
		alarmButton.SetActive(false);
		
		fcDefaultState();
	}
	
	void fcDefaultState(){ 
		alarmButton.SetActive(false);
		warningText.text = ltLoad.ltl.fcGT("ui_syswor");
		warningText.color = Color.white;
		systemErrorInfo.text = string.Empty;
		
		CO2SLider.value = co2MinValue;
		warningInfoText.text = ltLoad.ltl.fcGT("ui_co2_ok");
	}
	
	/// <summary>
	/// Waits 8.1 s and then clears the fault.
	/// </summary>
	IEnumerator someDelay(){
		yield return new WaitForSeconds(8.1f);
		StartCoroutine(fcClearOffError());
	}
	//--------------------------------------
	void Update(){
		
	}
	//--------------------------------------
	public void fcLoadTexts(){ //-----------текст------
		screenHeadLineText.text = ltLoad.ltl.fcGT("ui_diag");
		
		co2Text.text = ltLoad.ltl.fcGT("ui_co2");
		
		alarmButtonText.text = ltLoad.ltl.fcGT("ui_alarm")+"  "+ltLoad.ltl.fcGT("on");
	}
	
	public void fcSetErrorPlaceCO2(string _errorPlace){
		// The place name is looked up before fcSetError uses it in the error line, and the same
		// text is broadcast to corridorPanel and its children.
		errorPlace = ltLoad.ltl.fcGT(_errorPlace);
		fcSetError();
		if (corridorPanel != null) { corridorPanel.BroadcastMessage("fcSetPanelText", errorPlace); }
	}
	public void fcSetError(){
		if (isDone == 1){ return; }
		alarmButton.SetActive(true);
		warningText.text = ltLoad.ltl.fcGT("ui_warning");
		warningText.color = Color.red;
		warningInfoText.text = ltLoad.ltl.fcGT("ui_warning_info_text_co2");
		systemErrorInfo.text = ltLoad.ltl.fcGT("ui_error_life_suport")+" "+errorPlace+".";
	
		// Jumps the slider to 0.9; decreseCo2Level later drains from whatever value it holds.
		CO2SLider.value = 0.9f;
		highCO2.color = highCO2COlor;
	}

	
	public IEnumerator fcClearOffError(){
		// Set first, so a fcSetError arriving during the drain is ignored.
		isDone = 1;
		alarmButton.SetActive(false);
		warningText.text = ltLoad.ltl.fcGT("ui_syswor");
		warningText.color = Color.white;
		systemErrorInfo.text = string.Empty;
		
		co2SliderValue = CO2SLider.value;
		yield return StartCoroutine(decreseCo2Level());
	}
	
	IEnumerator decreseCo2Level(){
		// Falls 0.05 per second regardless of frame rate: from 0.9 the colour and text reset after
		// about 16 s (below 0.1), and the loop stops after about 17.5 s on the first frame at or
		// below 0.025, which may undershoot slightly.
		while (co2SliderValue > co2MinValue) {
			co2SliderValue -= Time.deltaTime * 0.05f;
			CO2SLider.value = co2SliderValue;
		
			if (co2SliderValue < co2MinValue * 4 ){ 
				highCO2.color = originalCO2Color;
				warningInfoText.text = ltLoad.ltl.fcGT("ui_co2_ok");
				}
			
			yield return null;
		}
	}
	
	public void setInteraction(bool _interactive) { terminalInteractive = _interactive; }
	
	public void fcAlarmButton(){
		// Ignored until setInteraction(true) arrives, e.g. from computerTable.interactionInputOn;
		// each press toggles mute, with the label showing the new state.
		if (!terminalInteractive) { return; }
		
		if (alarmOff == 0) { alarmOff = 1;
			alarmAudioSource.mute = true;
			alarmButtonText.text = ltLoad.ltl.fcGT("ui_alarm")+"  "+ltLoad.ltl.fcGT("off");
		}else { alarmOff = 0;
			alarmAudioSource.mute = false;
			alarmButtonText.text = ltLoad.ltl.fcGT("ui_alarm")+"  "+ltLoad.ltl.fcGT("on");
		}
		
		// Clears the selection so the button does not stay selected after the click.
		EventSystem.current.SetSelectedGameObject(null); 
	}


// сохранение	
	void fcSaveGame(string _point){
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"isDone", isDone);
	}
	void fcLoadGame(string _point){
		isDone = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"isDone", 0);
	}
}
//---------------------------------------------
