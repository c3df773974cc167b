/*
 * Drives a keypad door terminal with two mirrored UI sides: the player types up to six characters,
 * Enter or Open compares them with code, and a match clears locked so fcOpenDoor can run the
 * opening coroutines and animation. Integer flags (locked, lockedAllTime, lockedByCard,
 * forceClosedDoor, outOfService, opened) gate the keypad and the open and close methods, while
 * doorState picks the status text and currDoorState tracks movement. Awake must finish before
 * Start, because Start's text loading writes into the button Text components that Awake finds.
 * Other methods switch the visible terminal screens, run a power flicker and an endless open-close
 * loop, and save or restore the door flags in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Sits on the terminal root; the child paths UISide1/Canvas1 and UISide2/Canvas2 must exist, since
/// Awake looks up Num8, Num9 and the four button texts under them without null checks.
/// </summary>
public class computerCodeEnter : MonoBehaviour {

	/// <summary>
	/// Set by interactionInputOn and interactionInputOff and broadcast to child components as
	/// setInteraction.
	/// </summary>
	public bool terminalInteractive;

	/// <summary>
	/// Movement state: Opening while either door coroutine runs (closing too), Opened once
	/// WaitForDoorOpen or fcLoadGame finishes, Closed when the reverse clip starts. fcOpenDoor
	/// refuses while Opening and fcCloseDoor needs Opened.
	/// </summary>
	public doorStateEnum currDoorState = doorStateEnum.Closed;

	/// <summary>
	/// Besides the listed values, fcCrazyDoors sets 5 during its open-close loop and
	/// fcPowerSavingModeDoor sets 6; fcLoadGame maps the number back to a status text.
	/// </summary>
	public int doorState; //0 Locked, 1 Open, 2 Forced closed, 3 Out of service, 4 Closed
	public int previousDoorState;

	public int terminalType; //0 3 buttons, 1 one button, 2 4buttons, 3 terminalenterCode

	/// <summary>
	/// When 1, fcCloseDoor relocks the door each time it closes, so the code must be entered again;
	/// Awake copies it into locked.
	/// </summary>
	public int lockedAllTime;
	/// <summary>
	/// 1 from the moment fcOpenDoor starts opening until fcCloseDoor starts closing, so a second
	/// Open press during the delays does not restart the coroutine.
	/// </summary>
	public int opened;
	/// <summary>
	/// 1 keeps the keypad methods active and stops fcOpenDoor; fcCheckCode sets it to 0 on a
	/// correct code.
	/// </summary>
	public int locked;
	/// <summary>
	/// 1 disables every keypad method, since each one tests for 0.
	/// </summary>
	public int lockedByCard;
	/// <summary>
	/// Non-zero blocks the keypad and fcOpenDoor; set by the forced-closed, out-of-service and
	/// power-saving methods.
	/// </summary>
	public int forceClosedDoor;
	/// <summary>
	/// Set by fcCrazyDoors; non-zero blocks the keypad, fcOpenDoor and fcCloseDoor.
	/// </summary>
	public int outOfService;

	public int crazyDoor;

	/// <summary>
	/// Flipped by fcTerminalEnegrySwitching; 1 means screen 5 is currently shown.
	/// </summary>
	public int energyOn;

	/// <summary>
	/// Time.time at which Update next flips screen 5 while energyOnOffState is 1.
	/// </summary>
	public float nextTimeOnOff;
	public int energyOnOffState; //0 Energy ON, 1 Energy down and terminal switching

	public string code; //Code for open the door

	/// <summary>
	/// Capped at six characters by fcEnterCode; cleared on a wrong code and whenever fcCloseDoor
	/// runs.
	/// </summary>
	public string enteredCode; //Pass code typed by player

	/// <summary>
	/// Set to 1 by the first typed character and back to 0 by fcCloseDoor; fcCheckCode only
	/// compares codes while it is 1.
	/// </summary>
	public int passCodePage;    
	
	public Text lockedText;
	public Text enterPasscodeText;
	public Text enteredPassCodetext;

	//texts version side 1
	public Text openButtonText1;
	public Text closeButtonText1;
	public Text enterButtonText1;
	public Text deleteButtonText1;

	//texts version side 2
	public Text openButtonText2;
	public Text closeButtonText2;
	public Text enterButtonText2;
	public Text deleteButtonText2;

	//Text version side 2
	public Text lockedText2;
	public Text enterPasscodeText2;
	public Text enteredPassCodetext2;

	/// <summary>
	/// Multiplies the clip speed; fcCrazyDoors raises it to 2 during its loop. Waits based on the
	/// clip length are not scaled by it.
	/// </summary>
	public float doorAnimationSpeed = 1.0f;
	public AudioSource errorSound;
	public AudioSource OpenSound;

	/// <summary>
	/// Played both before the door opens and before it closes.
	/// </summary>
	public AudioSource openDoorSound;

	//Audio version side 2
	public AudioSource errorSound2;
	public AudioSource OpenSound2;

	public AudioSource openDoorSound2;

	//GUI Terminals 0 Number pad, 1 Switch On/Off, 2 Open, 3 Locked Closed, 4 Access Card, 5 energy disable, 6 Screen fingerprint, 7 ACCESS DENIED
	public GameObject[] terminalsVersionSide1; //Terminals for side 1
	public GameObject[] terminalsVersionSide2; //Terminals for side 2

	/// <summary>
	/// Filled in Awake from a child of doorObject; every animation method reads its clip by name.
	/// </summary>
	public Animation openDoorAnimation;
	public Transform doorObject;

	//String languague

	public string uiClosed;
	public string powerSavingMode;
	public string uiPassedCode;
	public string uiWongCode;
	public string uiOpened;
	public string uiForceClosed;
	public string uiOutOfService;
	public string uiEnterCode;
	public string uiLocked;

	//Others

	public Color gizmoColor;

	/// <summary>
	/// Text of saveRoot's local x and y, built in Awake and used in every PlayerPrefs key so
	/// terminals in one level keep separate saves.
	/// </summary>
	public string idX;
	public string idY;

	public Transform saveRoot; //Object root to scene

	/// <summary>
	/// Filled by swap with the Num8 and Num9 keys of each side.
	/// </summary>
	public Transform num8_1;
	public Transform num8_2;

	public Transform num9_1;
	public Transform num9_2;

	//Functions
	public Transform onDoorOpen;
	public Transform onDoorClose;
	public Transform[] onDoorOpenArray;
	public Transform[] onDoorCloseArray;
	
	/// <summary>
	/// Editor drawing: a key icon 0.3 units above the terminal and lines to onDoorOpen and
	/// onDoorClose when set.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = gizmoColor;
		Gizmos.DrawIcon (this.transform.position + new Vector3(0,0.3f,0), "key.png", false);
		if (onDoorOpen != null)
			Gizmos.DrawLine (this.transform.position, onDoorOpen.position);
		if (onDoorClose != null)
			Gizmos.DrawLine (this.transform.position, onDoorClose.position);
	}
	
	/// <summary>
	/// Runs before Start, which relies on the button texts fetched here. If doorObject is null the
	/// method returns before the animation lookup and before fcSetTerminalType(3), so the screens
	/// keep their scene state.
	/// </summary>
	void Awake(){

		swap ();

		//Get id from gameobject
		idX = saveRoot.localPosition.x.ToString ();
		idY = saveRoot.localPosition.y.ToString ();

		// A door set to lock every time starts locked; otherwise it starts unlocked.
		locked = lockedAllTime;

		fcGetButtons();

		if(doorObject==null)
			return;
		// If several children carry an Animation, the last one in child order is kept.
		foreach (Transform child in doorObject.transform){
			if(child.GetComponent<Animation>()){
				openDoorAnimation = child.GetComponent<Animation>();
			}
		}

		fcSetTerminalType (3); //default by default

	}

	/// <summary>
	/// Exchanges the world positions of the Num8 and Num9 keys on both sides, so their places on
	/// screen trade; calling it twice restores the layout. Find returns null for a missing path,
	/// and the position reads below then throw.
	/// </summary>
	public void swap (){
		num8_1 = this.transform.Find ("UISide1/Canvas1/Num8");
		num8_2 = this.transform.Find ("UISide2/Canvas2/Num8");
		num9_1 = this.transform.Find ("UISide1/Canvas1/Num9");
		num9_2 = this.transform.Find ("UISide2/Canvas2/Num9");

		Vector3 num8Pos1 = num8_1.position;
		Vector3 num8Pos2 = num8_2.position;

		num8_1.position = num9_1.position;
		num9_1.position = num8Pos1;

		num8_2.position = num9_2.position;
		num9_2.position = num8Pos2;
	}

	/// <summary>
	/// Loads texts, blanks the three display lines on each side, then for an unlocked door shows
	/// the closed text and sets doorState 4; a locked door keeps an empty status line.
	/// </summary>
	void Start () {

		fcLoadTexts();

		lockedText.text = "";
		enterPasscodeText.text = "";
		enteredPassCodetext.text = "";

		if(lockedText2!=null){
			lockedText2.text = "";
			enterPasscodeText2.text = "";
			enteredPassCodetext2.text = "";
		}

		if(locked == 0) //If is not locked the text is closed
		{
			lockedText.text = uiClosed;
			doorState = 4;
			if(lockedText2!=null)
				lockedText2.text = uiClosed;
		}
	}

	/// <summary>
	/// Finds the four button labels on each side and sets size 60 with a best-fit range of 30 to
	/// 60, so when best fit is on longer labels shrink down to 30 instead of overflowing.
	/// </summary>
	public void fcGetButtons(){
		openButtonText1 = transform.Find("UISide1/Canvas1/Open/Text").GetComponent<Text>();
		closeButtonText1 = transform.Find("UISide1/Canvas1/Close/Text").GetComponent<Text>();
		enterButtonText1 = transform.Find("UISide1/Canvas1/Enter/Text").GetComponent<Text>();
		deleteButtonText1 = transform.Find("UISide1/Canvas1/Delete/Text").GetComponent<Text>();

		openButtonText1.fontSize = 60; //set font size
		openButtonText1.resizeTextMinSize = 30; 
		openButtonText1.resizeTextMaxSize = 60; 
		closeButtonText1.fontSize = 60; //set font size
		closeButtonText1.resizeTextMinSize = 30; 
		closeButtonText1.resizeTextMaxSize = 60; 
		enterButtonText1.fontSize = 60; //set font size
		enterButtonText1.resizeTextMinSize = 30; 
		enterButtonText1.resizeTextMaxSize = 60; 
		deleteButtonText1.fontSize = 60; //set font size
		deleteButtonText1.resizeTextMinSize = 30; 
		deleteButtonText1.resizeTextMaxSize = 60; 

		openButtonText2 = transform.Find("UISide2/Canvas2/Open/Text").GetComponent<Text>();
		closeButtonText2 = transform.Find("UISide2/Canvas2/Close/Text").GetComponent<Text>();
		enterButtonText2 = transform.Find("UISide2/Canvas2/Enter/Text").GetComponent<Text>();
		deleteButtonText2 = transform.Find("UISide2/Canvas2/Delete/Text").GetComponent<Text>();

		openButtonText2.fontSize = 60; //set font size
		openButtonText2.resizeTextMinSize = 30; 
		openButtonText2.resizeTextMaxSize = 60; 
		closeButtonText2.fontSize = 60; //set font size
		closeButtonText2.resizeTextMinSize = 30; 
		closeButtonText2.resizeTextMaxSize = 60; 
		enterButtonText2.fontSize = 60; //set font size
		enterButtonText2.resizeTextMinSize = 30; 
		enterButtonText2.resizeTextMaxSize = 60; 
		deleteButtonText2.fontSize = 60; //set font size
		deleteButtonText2.resizeTextMinSize = 30; 
		deleteButtonText2.resizeTextMaxSize = 60; 
	}

	/// <summary>
	/// Fills every UI string from ltLoad.ltl.fcGT by key; the status strings are kept in fields for
	/// later use, while the button labels are written straight to both sides.
	/// </summary>
	public void fcLoadTexts(){
		//Load ui texts
		uiClosed = ltLoad.ltl.fcGT("ui_closed");
		powerSavingMode = ltLoad.ltl.fcGT("ui_sys_on_power_saving");
		uiPassedCode = ltLoad.ltl.fcGT("ui_passedCode");
		uiWongCode = ltLoad.ltl.fcGT("ui_wongCode");
		uiOpened = ltLoad.ltl.fcGT("ui_opened");
		uiForceClosed = ltLoad.ltl.fcGT("ui_forceclosed");
		uiOutOfService = ltLoad.ltl.fcGT("ui_out_of_service");
		uiEnterCode = ltLoad.ltl.fcGT("ui_enterCode");
		uiLocked = ltLoad.ltl.fcGT("ui_locked");

		openButtonText1.text = ltLoad.ltl.fcGT("ui_open");
		closeButtonText1.text = ltLoad.ltl.fcGT("ui_close");
		enterButtonText1.text = ltLoad.ltl.fcGT("ui_enter");
		deleteButtonText1.text = ltLoad.ltl.fcGT("ui_delete");

		openButtonText2.text = ltLoad.ltl.fcGT("ui_open");
		closeButtonText2.text = ltLoad.ltl.fcGT("ui_close");
		enterButtonText2.text = ltLoad.ltl.fcGT("ui_enter");
		deleteButtonText2.text = ltLoad.ltl.fcGT("ui_delete");
	}

	/// <summary>
	/// While energyOnOffState is 1, flips screen 5 at random gaps: at Time.time 10 past the due
	/// time, the next flip is due between 10.3 and 12.
	/// </summary>
	void Update () {

		if(energyOnOffState==1 && nextTimeOnOff < Time.time){ 
			nextTimeOnOff = Time.time + Random.Range(0.3f,2.0f);
			fcTerminalEnegrySwitching();
		}

	}

	//Functions for closing door repeatedly ***************************************************

	//(Function called from 'InOutControllerMoney') when objects enter or exit in collision door area
	//Start repeating door close every _time seconds
	public void fcStartTimeClosingDoor(float _time){
		// Delay 0 makes the first close attempt immediate; each call does nothing unless the door
		// is fully Opened, so repeating on a closed door is harmless.
		InvokeRepeating("fcCloseDoor",0,_time);
	}

	//(Function called from 'InOutControllerMoney') when objects enter or exit in collision door area
	//Stop repeating door close
	public void fcStopTimeClosingDoor(){
		// Cancels every pending fcCloseDoor invoke on this component.
		CancelInvoke("fcCloseDoor");
	}

	//************************************************************

	//LOCKERS FUNCTIONS
	//******************************************

	//AUXILIAR FUNCTIONS
	//ENTER CHAR CODE
	public void fcEnterCode(string _code){
		// Keypad input counts only when the door is code-locked and not card-locked, forced closed
		// or out of service.
		if(lockedByCard==0 && locked == 1 && forceClosedDoor == 0 && outOfService == 0){
			// Marks that a code is being typed, which fcCheckCode requires before it compares.
			passCodePage = 1;

			lockedText.text = "";
			enterPasscodeText.text = uiEnterCode;

			if(lockedText2!=null){
				lockedText2.text = "";
				enterPasscodeText2.text = uiEnterCode;
			}

			// Characters past the sixth are dropped: with "12" entered, "3" gives "123" and the
			// masked line "* * *".
			if(enteredCode.Length < 6){
				enteredCode = enteredCode + _code;
				fcStarPassCode ();
			}
		}
	}
	//DELETE CHAR CODE
	public void fcDeleteCharCode(){
		
		if(lockedByCard==0 && locked == 1 && forceClosedDoor == 0 && outOfService == 0){
			lockedText.text = "";
			enterPasscodeText.text = uiEnterCode;

			if(lockedText2!=null){
				lockedText2.text = "";
				enterPasscodeText2.text = uiEnterCode;
			}

			// On an empty code only the prompt is refreshed.
			if(enteredCode.Length > 0){
				enteredCode = enteredCode.Substring (0, enteredCode.Length - 1);
				fcStarPassCode ();
			}
		}
	}

	//PUSH ENTER TO CHECK CODE
	public void fcCheckCode(){
		// Pressing Enter before any character only redisplays the prompt. A match sets locked to 0
		// but does not move the door; fcOpenDoor does that. The typed code stays until fcCloseDoor
		// clears it.
		if(lockedByCard==0 && locked == 1 && forceClosedDoor == 0 && outOfService == 0){
			if(passCodePage==1)
			{
				//if pass code is wong return to passcode page and erase characters
				if(enteredCode == code)
				{
					//Unlock door
					lockedText.text = uiPassedCode;
					enterPasscodeText.text = "";
					enteredPassCodetext.text = "";

					if(lockedText2!=null){
						lockedText2.text = uiPassedCode;
						enterPasscodeText2.text = "";
						enteredPassCodetext2.text = "";
					}

					// Unlocking here lets the locked == 0 test in fcOpenDoor pass, even within the
					// same call when fcOpenDoor ran this check.
					locked = 0;

					OpenSound.Play ();
				}else{

					//Show text Wrong Code
					lockedText.text = uiWongCode;
					enterPasscodeText.text = "";
					enteredPassCodetext.text = "";
					// A wrong attempt starts over from an empty code, while passCodePage stays 1.
					enteredCode = "";

					if(lockedText2!=null){
						lockedText2.text = uiWongCode;
						enterPasscodeText2.text = "";
						enteredPassCodetext2.text = "";
						enteredCode = "";
					}

					errorSound.Play ();

				}
			}else{
				lockedText.text = "";
				enterPasscodeText.text = uiEnterCode;

				if(lockedText2!=null){
					lockedText2.text = "";
					enterPasscodeText2.text = uiEnterCode;
				}
			}
		}
	}

	//OPEN DOOR FROM BUTTON LOCKER 
	public void fcOpenDoor(){

		if(currDoorState != doorStateEnum.Opening && forceClosedDoor == 0 && outOfService == 0) //if is not in movement
		{
			// For a code door the Open button also submits the typed code: with "1234" typed and
			// code "1234", fcCheckCode clears locked and the test below starts opening in the same
			// press.
			if(lockedAllTime == 1){
				//After open door enter card
				if(lockedByCard == 0)
					fcCheckCode();
				if(passCodePage != 1)
				{
					if(lockedByCard==0){
						lockedText.text = "";
						enterPasscodeText.text = uiEnterCode;

						if(lockedText2!=null){
							lockedText2.text = "";
							enterPasscodeText2.text = uiEnterCode;
						}
					}
				}
			}

			// opened is set at once so repeated presses during the 1.2 seconds of delay don't
			// start a second coroutine.
			if(locked == 0 && opened == 0){ //not is locked
				//Play open door animation
				opened = 1;
				StartCoroutine("openDoorAnimationOpen");
			}
			
		}
	}

	/// <summary>
	/// Opening sequence: notify targets, wait 0.2 s, play the sound, wait 1 s, then play the clip
	/// forward from its start and hand off to WaitForDoorOpen; currDoorState stays Opening
	/// throughout.
	/// </summary>
	IEnumerator openDoorAnimationOpen(){
		currDoorState = doorStateEnum.Opening;
		
		// Sent without DontRequireReceiver, so each target needs a component with
		// fcExucuteFunctions or Unity logs an error.
		if(onDoorOpen!=null)
			onDoorOpen.SendMessage("fcExucuteFunctions");

		for(int i = 0;i<onDoorOpenArray.Length;i++){
			if(onDoorOpenArray[i] != null)
				onDoorOpenArray[i].SendMessage("fcExucuteFunctions");
		}

		yield return new WaitForSeconds (0.2f);

		//Play sound of opening door
		openDoorSound.Play ();
		
		yield return new WaitForSeconds (1.0f);
		
		//Play animation
		openDoorAnimation[openDoorAnimation.clip.name].normalizedTime = 0;
		openDoorAnimation[openDoorAnimation.clip.name].speed = 1 * doorAnimationSpeed;
		openDoorAnimation.Play();

		StartCoroutine("WaitForDoorOpen");
		
	}
	
	/// <summary>
	/// Waits the clip length in seconds, independent of doorAnimationSpeed, then marks the door
	/// fully open; only after this can fcCloseDoor act.
	/// </summary>
	IEnumerator WaitForDoorOpen(){
		
		yield return new WaitForSeconds (openDoorAnimation [openDoorAnimation.clip.name].length);

		//Once door is opened change text and state
		lockedText.text = uiOpened;
		if(lockedText2!=null){
			lockedText2.text = uiOpened;
		}
		
		opened = 1;

		doorState = 1;

		currDoorState = doorStateEnum.Opened;
	}

	//CLOSE DOOR
	public void fcCloseDoor(){

		// Needs the door fully Opened, in service and flagged opened, so it does nothing during
		// the opening delays or when already closed.
		if(currDoorState == doorStateEnum.Opened && outOfService == 0 && opened == 1) //if is not in movement
		{
			opened = 0;

			// A lock-every-time door is relocked and shows the locked text; otherwise it shows
			// closed.
			if(lockedAllTime == 1){
				locked = 1; //Lock door
				doorState = 0;

				lockedText.text = uiLocked;
				if(lockedText2!=null){
					lockedText2.text = uiLocked;
				}
			}

			if(lockedAllTime == 0){
				doorState = 4;

				lockedText.text = uiClosed;
				if(lockedText2!=null){
					lockedText2.text = uiClosed;
				}
			}

			//Reset pass code page
			enteredCode = "";

			passCodePage = 0;

			StartCoroutine("closeDoorAnimationOpen");
		}
	}

	//Play close door animation
	IEnumerator closeDoorAnimationOpen(){
		// Reuses Opening for the closing move, which makes fcOpenDoor ignore presses during the
		// 1.2 s of delay.
		currDoorState = doorStateEnum.Opening;

		if(onDoorClose!=null)
			onDoorClose.SendMessage("fcExucuteFunctions",SendMessageOptions.DontRequireReceiver);

		// doorObject also receives fcExucuteFunctions on closing, and with DontRequireReceiver a
		// missing handler is allowed.
		if(doorObject!=null)
			doorObject.SendMessage("fcExucuteFunctions",SendMessageOptions.DontRequireReceiver); //Open or closed other doors

		for(int i = 0;i<onDoorCloseArray.Length;i++){
			if(onDoorCloseArray[i] != null)
				onDoorCloseArray[i].SendMessage("fcExucuteFunctions");
		}

		yield return new WaitForSeconds (0.2f);
		
		//Play sound of closing door
		openDoorSound.Play ();
		
		yield return new WaitForSeconds (1.0f);
		
		//Play animation
		openDoorAnimation[openDoorAnimation.clip.name].normalizedTime = 1;
		openDoorAnimation[openDoorAnimation.clip.name].speed = -1 * doorAnimationSpeed;
		openDoorAnimation.Play();

		// Closed is set as soon as the reverse clip starts, not when it ends.
		currDoorState = doorStateEnum.Closed;

	}

	//Pass code functions
	public void fcStarPassCode(){

		// Masks the typed code with one star per character separated by spaces, so length 4 gives
		// "* * * *"; lengths above 6 leave the display unchanged.
		if(enteredCode.Length == 0)
		{
			enteredPassCodetext.text = "";
			if(enteredPassCodetext2!=null)
				enteredPassCodetext2.text = "";
		}
		else if(enteredCode.Length == 1)
		{
			enteredPassCodetext.text = "*";
			if(enteredPassCodetext2!=null)
				enteredPassCodetext2.text = "*";
		}
		else if(enteredCode.Length == 2)
		{
			enteredPassCodetext.text = "* *";	
			if(enteredPassCodetext2!=null)
				enteredPassCodetext2.text = "* *";	
		}
		else if(enteredCode.Length == 3)
		{
			enteredPassCodetext.text = "* * *";
			if(enteredPassCodetext2!=null)
				enteredPassCodetext2.text = "* * *";
		}
		else if(enteredCode.Length == 4)
		{
			enteredPassCodetext.text = "* * * *";
			if(enteredPassCodetext2!=null)
				enteredPassCodetext2.text = "* * * *";
		}
		else if(enteredCode.Length == 5)
		{
			enteredPassCodetext.text = "* * * * *";
			if(enteredPassCodetext2!=null)
				enteredPassCodetext2.text = "* * * * *";
		}
		else if(enteredCode.Length == 6)
		{
			enteredPassCodetext.text = "* * * * * *";
			if(enteredPassCodetext2!=null)
				enteredPassCodetext2.text = "* * * * * *";
		}
	}
	//CLOSED DOOR
	void fcClosedDoor(){

		//Closed door
		lockedAllTime = 0;

		// Drops the every-time lock and unlocks, so the test below always takes its branch: status
		// closed, doorState 4.
		locked = 0;

		//Show text in ui
		if(locked == 0) //If is not locked the text is closed
		{
			lockedText.text = uiClosed;
			doorState = 4;
			if(lockedText2!=null)
				lockedText2.text = uiClosed;
		}
	}

	//FORCE DOOR CLOSED
	void fcForceClosedDoor(int _closed){

		//Forced closed is when door is locked by (keypad) and you can unlock from other terminal
		//Out of Service is when door is locked by (other script) and you can unlock from other terminal

		//If is all time locked and one terminal send forced close
		if(lockedAllTime == 1)
		{
			// If the door locks every time, all three flags take the new value; for _closed 0 this
			// clears lockedAllTime, so the branch below ends in its closed case.
			lockedAllTime = _closed;
			locked = _closed;
			forceClosedDoor = _closed;
		}

		if(_closed == 1) //Lock way forced closed when locked with codes
		{

			// fcCloseDoor runs first because it writes its own status text and doorState; the
			// lines after overwrite them with forced-closed and state 2. It only closes a fully
			// Opened door.
			forceClosedDoor = _closed;
			fcCloseDoor();
			lockedText.text = uiForceClosed;
			if(lockedText2!=null){
				lockedText2.text = uiForceClosed;
			}
			doorState = 2;
		}else{
			
			// Ends unlocked and closed with state 4.
			if(lockedAllTime == 0){
				forceClosedDoor = _closed;
				lockedText.text = uiClosed;
				doorState = 4;
				if(lockedText2!=null){
					lockedText2.text = uiClosed;
				}
			}else{
				// Relocks the door, closes it if fully open, and shows the locked text.
				lockedAllTime = 1;

				locked = 1;

				forceClosedDoor = _closed;
				fcCloseDoor();

				lockedText.text = uiLocked;
				if(lockedText2!=null){
					lockedText2.text = uiLocked;
				}
			}
		}
	}

	//OUT OF SERVICE
	void fcOutOfServiceDoor(int _closed){

		// Same flow as fcForceClosedDoor: it sets forceClosedDoor, which is what blocks the keypad
		// and Open here, shows the out-of-service text with state 3, and blanks the prompt and
		// typed-code lines.
		if(lockedAllTime == 1)
		{
			lockedAllTime = _closed;
			locked = _closed;
			forceClosedDoor = _closed;
		}

		if(_closed == 1) //Lock way forced closed when locked with codes
		{

			forceClosedDoor = _closed;
			fcCloseDoor();
			lockedText.text = uiOutOfService;
			if(lockedText2!=null){
				lockedText2.text = uiOutOfService;
			}

			enterPasscodeText.text = "";
			enterPasscodeText2.text = "";
			enteredPassCodetext.text = "";
			enteredPassCodetext2.text = "";

			doorState = 3;
		}else{
			
			if(lockedAllTime == 0){ //Lock way forced closed when not locked
				forceClosedDoor = _closed;
				lockedText.text = uiClosed;
				doorState = 4;
				if(lockedText2!=null){
					lockedText2.text = uiClosed;
				}
			}else{ //Lock was locked with codes
				lockedAllTime = 1;
				
				locked = 1;
				
				forceClosedDoor = _closed;
				fcCloseDoor();
				
				lockedText.text = uiLocked;
				if(lockedText2!=null){
					lockedText2.text = uiLocked;
				}
			}
		}


	}

	//Power saving mode
	void fcPowerSavingModeDoor(int _closed){

		// Same flow again, with the power-saving text and state 6 when _closed is 1.
		if(lockedAllTime == 1)
		{
			lockedAllTime = _closed;
			locked = _closed;
			forceClosedDoor = _closed;
		}

		if(_closed == 1) //Lock way forced closed when locked with codes
		{
			
			forceClosedDoor = _closed;
			fcCloseDoor();
			lockedText.text = powerSavingMode;
			if(lockedText2!=null){
				lockedText2.text = powerSavingMode;
			}
			
			enterPasscodeText.text = "";
			enterPasscodeText2.text = "";
			enteredPassCodetext.text = "";
			enteredPassCodetext2.text = "";
			
			doorState = 6;
		}else{
			
			if(lockedAllTime == 0){ //Lock way forced closed when not locked
				forceClosedDoor = _closed;
				lockedText.text = uiClosed;
				doorState = 4;
				if(lockedText2!=null){
					lockedText2.text = uiClosed;
				}
			}else{ //Lock was locked with codes
				lockedAllTime = 1;
				
				locked = 1;
				
				forceClosedDoor = _closed;
				fcCloseDoor();
				
				lockedText.text = uiLocked;
				if(lockedText2!=null){
					lockedText2.text = uiLocked;
				}
			}
		}
		
		
	}

	/// <summary>
	/// Installs a new code and switches the door to lock every time, locked now, with state 0.
	/// </summary>
	void fcSetCodePassword(string _pass){
		code = _pass;
		lockedAllTime = 1;
		locked = 1;
		doorState = 0;

		//Show text in ui
		lockedText.text = uiLocked;
		if(lockedText2!=null){
			lockedText2.text = uiLocked;
		}
	}

	/// <summary>
	/// Removes the code and both lock flags. The status reads closed unless doorState is 1, 2 or 3,
	/// yet doorState becomes 4 in every case.
	/// </summary>
	public void fcUnlockDoor() { //Open all time
		code = "";
		locked = 0;
		lockedAllTime = 0;
		enteredPassCodetext.text = "";
		enterPasscodeText.text = "";
		if(doorState != 1 && doorState != 2 && doorState != 3)
			lockedText.text = uiClosed;

		if(lockedText2!=null){
			if(doorState != 1 && doorState != 2 && doorState != 3)
				lockedText2.text = uiClosed;
			
			enterPasscodeText2.text = "";
			enteredPassCodetext2.text = "";
		}
		doorState = 4;
	}

	/// <summary>
	/// Shows screen 4 on both sides and sets lockedByCard, which turns off every keypad method.
	/// </summary>
	void fcSetLockedByCard(){

		terminalsVersionSide1 [4].SetActive (true);
		terminalsVersionSide2 [4].SetActive (true);

		lockedByCard = 1;
		lockedAllTime = 1;
		locked = 1;
		doorState = 0;

		//Show text in ui
		lockedText.text = uiLocked;
		if(lockedText2!=null){
			lockedText2.text = uiLocked;
		}
	}
	//Insert card on place
	void fcCardIsOnPlace(){
		// Unlocks like fcUnlockDoor but keeps code and lockedByCard, and stores the prior
		// doorState in previousDoorState before setting 4.
		locked = 0;

		lockedAllTime = 0;

		previousDoorState = doorState;
		enteredPassCodetext.text = "";
		enterPasscodeText.text = "";
		if(doorState != 1 && doorState != 2 && doorState != 3)
			lockedText.text = uiClosed;

		if(lockedText2!=null){
			if(doorState != 1 && doorState != 2 && doorState != 3)
				lockedText2.text = uiClosed;
			
			enterPasscodeText2.text = "";
			enteredPassCodetext2.text = "";
		}

		doorState = 4;
	}

	/// <summary>
	/// _index 1 starts an endless open-close loop at double speed with outOfService set, which
	/// blocks the keypad, Open and Close; any other value restores speed 1 and state 4, sets
	/// outOfService to _index and cancels a pending restart.
	/// </summary>
	void fcCrazyDoors(int _index){
		
		if(_index==1){
			doorAnimationSpeed = 2.0f;
			doorState = 5;
			//Out of Service switch
			outOfService = _index;
			lockedText.text = uiOutOfService;
			if(lockedText2!=null){
				lockedText2.text = uiOutOfService;
			}
			fcCallCrazyDoorsMoving();
			
		}else{
			doorAnimationSpeed = 1.0f;
			doorState = 4;
			outOfService = _index;
			lockedText.text = uiClosed;
			if(lockedText2!=null){
				lockedText2.text = uiClosed;
			}
			
			// A loop pass already running finishes its cycle, but with doorState no longer 5 it
			// schedules no other.
			CancelInvoke("fcCallCrazyDoorsMoving");
			
		}
	}




	//TERMINAL CONFIGURATIONS
	//*****************************************************

	public void fcTerminalEnegryDown(int _index){
		// 1 lets Update start flickering screen 5; 0 stops it and leaves screen 5 shown on both
		// sides.
		energyOnOffState = _index;
		if(energyOnOffState==0){
			terminalsVersionSide1 [5].SetActive (true);
			terminalsVersionSide2 [5].SetActive (true);
		}
	}

	/// <summary>
	/// Toggles energyOn and screen 5 on both sides together.
	/// </summary>
	void fcTerminalEnegrySwitching(){
		if(energyOn == 1)
		{
			energyOn = 0;
			terminalsVersionSide1 [5].SetActive (false);
			terminalsVersionSide2 [5].SetActive (false);
		}
		else
		{
			energyOn = 1;
			terminalsVersionSide1 [5].SetActive (true);
			terminalsVersionSide2 [5].SetActive (true);
		}

	}

	/// <summary>
	/// Wrapper so the coroutine can be restarted by Invoke and stopped with CancelInvoke by name.
	/// </summary>
	void fcCallCrazyDoorsMoving(){
		
		StartCoroutine (fcCrazyDoorsMoving());
		
	}
	
	/// <summary>
	/// One cycle: play forward, wait the clip length, play backward, wait the clip length plus 0.15
	/// s, then restart while doorState is 5. Waits are not shortened by the doubled speed, so the
	/// door rests at each end.
	/// </summary>
	IEnumerator fcCrazyDoorsMoving () {
		
		//opening door *********************************
		openDoorAnimation[openDoorAnimation.clip.name].normalizedTime = 0;
		openDoorAnimation[openDoorAnimation.clip.name].speed = 1 * doorAnimationSpeed;
		openDoorAnimation.Play();
		openDoorSound.Play ();
		opened = 1;

		//once open wait
		yield return new WaitForSeconds (openDoorAnimation [openDoorAnimation.clip.name].length);
		
		//closing door*************************************
		openDoorAnimation[openDoorAnimation.clip.name].normalizedTime = 1;
		openDoorAnimation[openDoorAnimation.clip.name].speed = -1 * doorAnimationSpeed;
		openDoorAnimation.Play();
		openDoorSound.Play ();
		opened = 0;

		// Only onDoorClose is notified in this loop, once per cycle.
		if(onDoorClose!=null)
			onDoorClose.SendMessage("fcExucuteFunctions");
		
		yield return new WaitForSeconds (openDoorAnimation [openDoorAnimation.clip.name].length);

		yield return new WaitForSeconds (0.15f);
		
		if(doorState == 5){
			Invoke("fcCallCrazyDoorsMoving", 0.0f); //Repeat
		}
		
		//When door closed repeat same function
	}

	//Terminal types
	public void fcSetTerminalType(int _index){
		
		// Records the type and applies the same screen layout to both sides; Awake uses 3.
		terminalType = _index;
		
		fcSetTerminalSide1 (_index);
		fcSetTerminalSide2 (_index);
		
	}

	public void fcSetTerminalSide1(int _index){
		
		//Disable all by index
		terminalsVersionSide1[0].SetActive(false);
		terminalsVersionSide1[1].SetActive(false);
		terminalsVersionSide1[2].SetActive(false);
		terminalsVersionSide1[3].SetActive(false);
		terminalsVersionSide1[4].SetActive(false);
		terminalsVersionSide1[5].SetActive(false);
		terminalsVersionSide1[6].SetActive(false);
		terminalsVersionSide1[7].SetActive(false);
		
		// 0 and 2 show their panel with screens 5 and 6; 1 and 3 show only their own panel; 4
		// shows screen 7; 5 shows panel 2 without screen 5.
		if(_index == 0){
			terminalsVersionSide1[0].SetActive(true);
			terminalsVersionSide1[5].SetActive(true);
			terminalsVersionSide1[6].SetActive(true);//fingerprint active
		}
		else if(_index == 1){
			terminalsVersionSide1[1].SetActive(true);
		}
		else if(_index == 2){
			terminalsVersionSide1[2].SetActive(true);
			terminalsVersionSide1[5].SetActive(true);
			terminalsVersionSide1[6].SetActive(true);//fingerprint active
		}
		else if(_index == 3){
			terminalsVersionSide1[3].SetActive(true);
		}
		else if(_index == 4){
			terminalsVersionSide1[7].SetActive(true);  //ACCESS DENIED
		}else if(_index == 5){
			terminalsVersionSide1[5].SetActive(false);
			terminalsVersionSide1[2].SetActive(true);
		}
	}
	
	/// <summary>
	/// Mirror of fcSetTerminalSide1 for the second side's array.
	/// </summary>
	public void fcSetTerminalSide2(int _index){
		
		//Disable all by index
		terminalsVersionSide2[0].SetActive(false);
		terminalsVersionSide2[1].SetActive(false);
		terminalsVersionSide2[2].SetActive(false);
		terminalsVersionSide2[3].SetActive(false);
		terminalsVersionSide2[4].SetActive(false);
		terminalsVersionSide2[5].SetActive(false);
		terminalsVersionSide2[6].SetActive(false);
		terminalsVersionSide2[7].SetActive(false);
		
		if(_index == 0){
			terminalsVersionSide2[0].SetActive(true);
			terminalsVersionSide2[5].SetActive(true);
			terminalsVersionSide2[6].SetActive(true); //fingerprint active
		}
		else if(_index == 1){
			terminalsVersionSide2[1].SetActive(true);
		}
		else if(_index == 2){
			terminalsVersionSide2[2].SetActive(true);
			terminalsVersionSide2[5].SetActive(true);
			terminalsVersionSide2[6].SetActive(true);
		}
		else if(_index == 3){
			terminalsVersionSide2[3].SetActive(true);
		}
		else if(_index == 4){
			terminalsVersionSide2[7].SetActive(true); //ACCESS DENIED
		}else if(_index == 5){
			terminalsVersionSide2[5].SetActive(false);
			terminalsVersionSide2[2].SetActive(true);
		}
	}

	/// <summary>
	/// 1 hides screen 5 on both sides, any other value shows it.
	/// </summary>
	public void fcEnergyOffDisableScreen(int _index){
		if(_index==1){
			terminalsVersionSide1 [5].SetActive (false);
			terminalsVersionSide2 [5].SetActive (false);
		}
		else
		{
			terminalsVersionSide1 [5].SetActive (true);
			terminalsVersionSide2 [5].SetActive (true);
		}
	}

	/// <summary>
	/// Same as fcEnergyOffDisableScreen for side 1 only.
	/// </summary>
	public void fcEnergyOffDisableScreenSide1(int _index){
		if(_index==1){
			terminalsVersionSide1 [5].SetActive (false);
		}
		else
		{
			terminalsVersionSide1 [5].SetActive (true);
		}
	}

	//SAVE AND LOAD SYSTEM
	//**********************************

	void fcSaveGame(string _point){
		
		// Keys join level name, idX, idY, _point and the field name: level "Lab", idX "2", idY
		// "0.5" and point "A" give "Lab20.5Alocked". Only locked, opened, doorState and
		// previousDoorState are stored.
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"locked",locked);
		
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"opened",opened);
		
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"doorState",doorState);
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"previousDoorState",previousDoorState);
	}
	
	void fcLoadGame(string _point){
		
		// Each read falls back to the current value, so a missing key leaves that field unchanged.
		// A loaded locked 0 also clears lockedAllTime, so the next close won't relock.
		locked = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"locked",locked);
		if (locked == 0) {
			lockedAllTime = 0;
		}
		
		opened = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"opened",opened);
		
		doorState = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"doorState",doorState);

		previousDoorState = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"previousDoorState",previousDoorState);

		// A saved open door replays the opening clip from its start and is marked Opened so
		// fcCloseDoor works again.
		if(opened == 1)
		{
			openDoorAnimation[openDoorAnimation.clip.name].normalizedTime = 0;
			openDoorAnimation[openDoorAnimation.clip.name].speed = 1 * doorAnimationSpeed;
			openDoorAnimation.Play();
			
			//Once door is opened change text and state
			lockedText.text = uiOpened;
			if(lockedText2!=null){
				lockedText2.text = uiOpened;
			}

			currDoorState = doorStateEnum.Opened;
		}

		// For a saved closed door, stops opening coroutines started before the load and marks the
		// door Closed.
		if(doorState == 4 && opened == 0){
			StopCoroutine("openDoorAnimationOpen");
			StopCoroutine("WaitForDoorOpen");

			currDoorState = doorStateEnum.Closed;
		}


		// Status text follows doorState; this runs after the opened block, so it replaces the
		// opened text when doorState differs from 1.
		if(doorState == 0){
			//locked
			lockedText.text = uiLocked;
			if(lockedText2!=null){
				lockedText2.text = uiLocked;
			}
		}
		else if(doorState == 1){
			//Open
			lockedText.text = uiOpened;
			if(lockedText2!=null){
				lockedText2.text = uiOpened;
			}
		}
		else if(doorState == 2){
			
			lockedText.text = uiForceClosed;
			if(lockedText2!=null){
				lockedText2.text = uiForceClosed;
			}
		}
		else if(doorState == 3){
			
			lockedText.text = uiOutOfService;
			if(lockedText2!=null){
				lockedText2.text = uiOutOfService;
			}
		}
		else if(doorState == 4){
			
			lockedText.text = uiClosed;
			if(lockedText2!=null){
				lockedText2.text = uiClosed;
			}
		}
		else if(doorState == 5){
			
			lockedText.text = uiOutOfService;
			if(lockedText2!=null){
				lockedText2.text = uiOutOfService;
			}
		}
	}

	void interactionInputOn(){
		terminalInteractive = true;
		// BroadcastMessage reaches every component on this object and its children;
		// DontRequireReceiver allows objects without setInteraction.
		transform.BroadcastMessage("setInteraction",terminalInteractive, SendMessageOptions.DontRequireReceiver);
	}

	void interactionInputOff(){
		terminalInteractive = false;
		transform.BroadcastMessage("setInteraction",terminalInteractive, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Movement phases only; lock status lives in the integer flags.
	/// </summary>
	public enum doorStateEnum
	{
		Closed,
		Opening,
		Opened
	}
}
