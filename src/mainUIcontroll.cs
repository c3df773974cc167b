/*
 * Drives the in-game UI of a Unity scene: full-screen fades, the pause and death menus, the
 * main-menu confirmation window, tutorial and save texts, touch controls and mixer volume. Awake
 * reads the platform, sets the tutorial-key suffix and starts the opening fade, and Start then
 * applies saved volume, localized labels and the unpaused state. The fade coroutines share
 * blackColorCamera, blackColor and the inFading flag, so the damage fades never overlap. Pausing
 * sets Time.timeScale to 0, which also halts every WaitForSeconds and deltaTime-driven fade here
 * until time is restored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Analytics;
using UnityEngine.Audio;

public class mainUIcontroll : MonoBehaviour {
	public int levelToLoad;

	public float exposure;
	
	public bool fadeOutOnStart = true;

	public int platform;
	public int platformType;

	public string platformString;

	[Header("")]
	[Header("SoundSettings")]
	public int muteSounds;
	public float volume;

	//ui
	public static EventSystem currentEventSystem;


	public Image fadeImage;
	public Image fadeImageRound;

	public float aColor;
	public AnimationCurve fadeRoundCurve;
	public float fadeRoundCurveValue;
	public GameObject player;


	public GameObject fadeMenuImage;

	public Color whiteColorCamera;
	public Color blackColorCamera;
	public Color blackColorCameraRound;
	public Color whiteColor;
	public Color blackColor;

	/// <summary>
	/// Set to 1 while a short damage fade runs; both damage coroutines skip their fade while it is
	/// 1, so two fades never write blackColorCamera at once.
	/// </summary>
	public int inFading;

	public Image healthBarImageFill;

	//tutorial text
	public Text textTutorial;
	public string tutorialTextIndex;

	//text   
	public Text inventoryForwardText;

	public Text inventoryMiddleText;
	public Text inventoryBackText;
	public GameObject selectLeftButton;
	public GameObject selectRightButton;
	
	public Transform playerHead;

	public GameObject playerDeadCamera;
	public GameObject buttonContinue;
	public Button conBut;
	public Text continueText;
	public GameObject buttonMainMenu;
	public Text mainMenuText;

	public GameObject pauseButton;

	public Canvas ingameMenuCanvas;
	public Canvas fadeScreenCanvas;
	public Canvas UITouchCanvas;

	public GameObject ingameMenuGameObject;
	public GameObject canvasFadeGameObject;
	public GameObject actionsButtons;
	/// <summary>
	/// UI selection saved when the pause menu opens and restored when it closes.
	/// </summary>
	public GameObject lastIngameSelectedButton;

	public GameObject modalWindow;

	public Text modalWindowText;
	public Text YesText;
	public Text NoText;
	
	/// <summary>
	/// True while the main-menu confirmation is open; Update then routes Cancel to fcNo instead of
	/// toggling pause.
	/// </summary>
	public bool modalWindowPage;
	public GameObject YesButton;
	public GameObject NoButton;

	public GameObject canvasObject;

	public AudioMixerSnapshot pausedSnapshot;
	public AudioMixerSnapshot unPausedSnapshot;
	
	public AudioMixer ingameAudioMixer;
	public AudioMixer menuAudioMixer;
	public AudioMixer gameSound;

	public AudioMixerSnapshot[] volumeDownSnapShot;
	public float[] snapshotWeight;

	/// <summary>
	/// 0 or 1, changed only by fcMenuPause; Update reads it to decide whether to keep the cursor
	/// locked.
	/// </summary>
	public int gamePaused = 0;
	/// <summary>
	/// Set through fcPlayerIsDead; once it is 1, Cancel no longer pauses, the cursor is not
	/// relocked, damage fades stop lightening the screen and fcMenuPause restarts the level
	/// instead.
	/// </summary>
	public int playerDead;

	public float fadePlayerHealth;
	/// <summary>
	/// Maximum health used as the divisor in fcFadePlayerHealth; it stays 0 until
	/// fcFadeOriginalPlayerHealth is called.
	/// </summary>
	public float fadeOriginalPlayerHealth;

	public AudioSource clickMenuSound;

	public GameObject mobileControll;

	public float amplitude;
	public float buttonAlpha;
	/// <summary>
	/// Captured from crouchButton in Awake and written back to whichever button
	/// fcTutorialButtonStop resets.
	/// </summary>
	public Color startTutorialButtonColor;
	public Color tutorialButtonColor;
	public bool tutorialButtonChanging;
	public Image currentTutorialButton;
	public Image crouchButton;
	public Image jumpButton;
	public Image throwButton;
	public Image actionButton;

	public IntroText introText;
	public Text gamePartSection;
	
	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		fcGetPlatformOnStart();
        platform = runtimePlatform.fcGetPlatform();
        platformType = runtimePlatform.fcGetPlatformType();
		// Stored before any tutorial pulse can change crouchButton's colour.
		startTutorialButtonColor = crouchButton.color;


		inventoryForwardText.text = string.Empty;
		inventoryMiddleText.text = string.Empty;
		inventoryBackText.text = string.Empty;
		fcDeactiveInventoryGUI( 1 );
		


		// Covers the screen with the opaque fade image for two seconds, then fades it away; see
		// BlackOut.
		BlackOutOnStart();
	}
	
	// Use this for initialization
	void Start () {

		Gender genderScientist = Gender.Female;
		Analytics.SetUserGender(genderScientist);

		int birthYear = 2014;
		Analytics.SetUserBirthYear(birthYear);

		player = GameObject.FindWithTag("Player");
		
		// Locks the cursor, closes the modal, shows touch controls for platform type 3 and sets
		// Time.timeScale to 1.
		fcUnPauseGame();

		StartCoroutine(pauseSoundsOnStart());

		// The pause button stays visible only for platform type 3.
		if(platformType != 3) {
			pauseButton.SetActive(false);
		}
		fcSetGamePartSection();

		continueText.text = ltLoad.ltl.fcGT( "menu_continue" );
        mainMenuText.text = ltLoad.ltl.fcGT ( "menu_main_menu" );
        YesText.text = ltLoad.ltl.fcGT ( "main_menu_yes" );
        NoText.text = ltLoad.ltl.fcGT ( "main_menu_no" );

        modalWindowText.text = ltLoad.ltl.fcGT ( "main_menu_ig" );

		//sounds and volume
		volume = PlayerPrefs.GetFloat("VolumeData", 1.0f );
		// volume in 0..1 maps linearly onto -80..0 dB: 1.0 gives 0 dB, 0.5 gives -40 dB, 0 gives
		// -80 dB; the strings are exposed parameter names on the two mixers.
		menuAudioMixer.SetFloat("masterVolumeMenu",  Mathf.Lerp(-80.0f, 0.0f, volume));
		ingameAudioMixer.SetFloat("ingameVolume",  Mathf.Lerp(-80.0f, 0.0f, volume));

		muteSounds = PlayerPrefs.GetInt("muteSoundsData", 0 );

		// Muting overrides the loaded volume with -80 dB on both mixers; the stored VolumeData is
		// left untouched.
		if(muteSounds == 1) {
			volume = 0f;
			menuAudioMixer.SetFloat("masterVolumeMenu",  Mathf.Lerp(-80.0f, 0.0f, volume));
			ingameAudioMixer.SetFloat("ingameVolume",  Mathf.Lerp(-80.0f, 0.0f, volume));
		}

		StartCoroutine(showUIButtonsOnStart());
	}

	/// <summary>
	/// Keeps the touch canvas at sorting order 3 for the first two seconds, then raises it to 6.
	/// </summary>
	IEnumerator showUIButtonsOnStart () {
		UITouchCanvas.sortingOrder = 3;
		yield return new WaitForSeconds( 2f );
		UITouchCanvas.sortingOrder = 6;

	}

	void Update () {
        // Cancel toggles the pause menu while alive with no modal open, closes the modal when it
        // is open, and does nothing while dead with no modal.
        if (Input.GetButtonUp("Cancel")) {
        	if(!modalWindowPage && playerDead == 0) {
            	fcMenuPause();
            } else if (modalWindowPage) {
            	fcNo();
            }
        }

        // Re-locks and hides the cursor every frame during live play for platform values below 8;
        // pausing and death unlock it.
        if(gamePaused == 0 && playerDead == 0 && platform < 8) {
	        Cursor.lockState = CursorLockMode.Locked;
		   	Cursor.visible = false;

		}

		// PingPong runs amplitude 0→1→0 with a full cycle of 2/1.2 ≈ 1.67 s, and the alpha swings
		// between 0.2 and 1.0; at amplitude 0.5 the alpha is 0.6.
		if(tutorialButtonChanging) {
		    amplitude = Mathf.PingPong(Time.time * 1.2f, 1f);
		    buttonAlpha = Mathf.Lerp(0.2f, 1.0f, amplitude);
		    
		    tutorialButtonColor.a = buttonAlpha;
		    currentTutorialButton.color = tutorialButtonColor;
		}
    }

    /// <summary>
    /// Toggles gamePaused and opens or closes the pause menu; once the player is dead the same call
    /// restarts the level.
    /// </summary>
    public void fcMenuPause() {
    	clickMenuSound.Play();

        if(playerDead == 0) {
	    	if(gamePaused == 1) {
	    		gamePaused = 0;
	    		fcUnPauseGame();
	    	} else {
	    		gamePaused = 1;
	    		fcPauseGame();
	    	}
    	} else {
    		fcRestartGame();
    	}
    }

	private void fcPauseGame () {
		// Keeps the pause menu from replacing the death menu.
		if(playerDead == 1) {
			return;
		}


		ingameMenuGameObject.SetActive(true);
		buttonContinue.SetActive(true);
		buttonMainMenu.SetActive(true);

		// Remembered so fcUnPauseGame can restore the selection the player had before pausing.
		lastIngameSelectedButton = EventSystem.current.currentSelectedGameObject;

		// Only the second selection stays, so buttonContinue ends up selected.
		EventSystem.current.SetSelectedGameObject(buttonMainMenu);
		EventSystem.current.SetSelectedGameObject(buttonContinue);
		
		fadeMenuImage.SetActive(true);

		pausedSnapshot.TransitionTo(0f);
		
		
		ingameMenuCanvas.sortingOrder = 20;
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		
		buttonContinue.SendMessage("fcButtonHigh");

		// Touch controls are hidden and time stops; with timeScale 0 every WaitForSeconds and
		// deltaTime fade in this class also halts.
		mobileControll.SetActive(false);
		Time.timeScale = 0f;
	}

	/// <summary>
	/// The canvas is always lowered to order 5, but the rest runs only while alive, so after death
	/// time stays stopped and the death menu stays up.
	/// </summary>
	public void fcUnPauseGame () {
		ingameMenuCanvas.sortingOrder = 5;
		
		if(playerDead == 0) {
			buttonContinue.SendMessage("fcDeselectButton");
			buttonMainMenu.SendMessage("fcDeselectButton");

			Cursor.lockState = CursorLockMode.Locked;
		   	Cursor.visible = false;

			modalWindow.SetActive(false);
			

			// When muted, the paused snapshot stays active after unpausing.
			if(muteSounds == 0) {
				unPausedSnapshot.TransitionTo(0f);
			}

			fcCheckControlls();

			ingameMenuGameObject.SetActive(false);
			// Restores the selection saved by fcPauseGame.
			EventSystem.current.SetSelectedGameObject(lastIngameSelectedButton);

			Time.timeScale = 1f;
		}
	}

	/// <summary>
	/// Reselects buttonContinue after 0.1 s of scaled time; while timeScale is 0 that wait does not
	/// finish.
	/// </summary>
	IEnumerator fcColor () {
		yield return new WaitForSeconds( 0.1f );
		EventSystem.current.SetSelectedGameObject(buttonContinue);
	}

	/// <summary>
	/// Records the death state before the camera sequence starts, so Cancel and the damage fades
	/// react to it at once.
	/// </summary>
	void fcPlayerIsDead(int _dead) {
		playerDead = _dead;
		StartCoroutine(fcPlayerHeadFallDown());
	}

	IEnumerator fcPlayerHeadFallDown () {
		Analytics.CustomEvent("playerDeath", 
				new Dictionary<string, object> {
					{ "sceneIndex", Application.loadedLevel }
			    }
				);
		
		UITouchCanvas.sortingOrder = 3;
		// The head is reparented under the spawned death camera, so from here on it moves with
		// that camera.
		GameObject deadCamera = Instantiate(playerDeadCamera, playerHead.position, playerHead.rotation) as GameObject;
		playerHead.parent = deadCamera.transform;

		canvasFadeGameObject.SetActive(true);
		
		yield return new WaitForSeconds( 0.65f );
		
		StartCoroutine(fcEndScreenDeadStart());
	}

	/// <summary>
	/// Builds the death menu: the continue button is relabelled to restart, the cursor is freed and
	/// time is stopped; because playerDead is 1, fcMenuPause then calls fcRestartGame.
	/// </summary>
	void fcEndPlayerDeadIngameMenuScreen () {
		canvasFadeGameObject.SetActive(true);
		fadeScreenCanvas.sortingOrder = 3;
		pausedSnapshot.TransitionTo(0f);
		ingameMenuGameObject.SetActive(true);
		EventSystem.current.SetSelectedGameObject(buttonMainMenu);
		continueText.text = ltLoad.ltl.fcGT( "menu_restart" );
	
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;

		ingameMenuCanvas.sortingOrder = 8;
		
		Time.timeScale = 0f;
	
		// Deactivating and reactivating the menu object runs its children's OnDisable and OnEnable
		// again before buttonContinue is selected.
		ingameMenuGameObject.SetActive(false);
		ingameMenuGameObject.SetActive(true);
		EventSystem.current.SetSelectedGameObject(buttonContinue);

		buttonContinue.SendMessage("fcSetSelectedButton", buttonContinue);
	}

	/// <summary>
	/// Timeline after death: 0.65 s wait, about 1 s BlackIn from transparent to opaque, a 2 s hold,
	/// then the menu, roughly 3.65 s in all.
	/// </summary>
	IEnumerator fcEndScreenDeadStart () {
		yield return StartCoroutine(BlackIn());
		yield return new WaitForSeconds( 2f );
		fcEndPlayerDeadIngameMenuScreen();
	}

	/// <summary>
	/// Stores the current scene index and a restart flag in PlayerPrefs before switching to the
	/// loadingScreen scene; it also overwrites the levelToLoad field.
	/// </summary>
	public void fcRestartGame () {
		levelToLoad = Application.loadedLevel;

		PlayerPrefs.SetInt("levelToLoadRestartData", levelToLoad);
        PlayerPrefs.SetInt("isRestartSceneData", 1);

		Application.LoadLevel("loadingScreen");
	}

	/// <summary>
	/// Opens the confirmation window and disables the menu buttons by broadcasting
	/// fcButtonInteractive to this object and its children.
	/// </summary>
	public void fcGoToMainMenu () {
		clickMenuSound.Play();
		modalWindowPage = true;

		modalWindow.SetActive(true);
		EventSystem.current.SetSelectedGameObject(YesButton);

		BroadcastMessage("fcButtonInteractive", false);
	}

	/// <summary>
	/// Flags the return to the main menu in PlayerPrefs, then loads loadingScreen at once.
	/// </summary>
	public void fcYes () {
		clickMenuSound.Play();
		PlayerPrefs.SetInt("fromGameToMainMenuData", 1);
		Application.LoadLevel("loadingScreen");
	}

	/// <summary>
	/// Same scene load as fcYes without the flag, deferred to the end of the current frame.
	/// </summary>
	public IEnumerator toMainMenu() {
		yield return new WaitForEndOfFrame();
		Application.LoadLevel("loadingScreen");
	}

	/// <summary>
	/// Closes the window, re-enables the buttons and reopens the pause menu; since buttonMainMenu
	/// is selected just before fcPauseGame runs, that becomes the selection saved for unpausing.
	/// </summary>
	public void fcNo () {
		clickMenuSound.Play();
		modalWindowPage = false;
		NoButton.BroadcastMessage("fcDeselectButton");

		modalWindow.SetActive(false);
		
		BroadcastMessage("fcButtonInteractive", true);

		EventSystem.current.SetSelectedGameObject(buttonMainMenu);

		fcPauseGame();
	}

	/// <summary>
	/// The key gets the suffix chosen in fcGetPlatformOnStart, so "tut_jump" on platform type 3
	/// becomes "tut_jump_mobile"; for type 2 the suffix is whatever platformString already held.
	/// </summary>
	void fcShowTutorialTextPlatform(string _tutorialTextIndex){
		tutorialTextIndex = _tutorialTextIndex + platformString;
		textTutorial.text = ltLoad.ltl.fcGT( tutorialTextIndex );
	}

	void fcShowTutorialText(string _tutorialTextIndex){
		tutorialTextIndex = _tutorialTextIndex;
		textTutorial.text = ltLoad.ltl.fcGT( tutorialTextIndex );
	}

	void fcHideTutorialText(){
		textTutorial.text = string.Empty;
	}

	/// <summary>
	/// Picks the tutorial-key suffix and the tutorial text's maximum auto-size from platformType: 1
	/// gives _standalone at 25, 3 gives _mobile at 35, 2 changes nothing, and every other value
	/// gives _console at 30.
	/// </summary>
	void fcGetPlatformOnStart() {
		platform = runtimePlatform.fcGetPlatform();
        platformType = runtimePlatform.fcGetPlatformType();

		if(platformType == 1) {
			platformString = "_standalone";
			textTutorial.resizeTextMaxSize = 25;
		} else if(platformType == 3) {
			platformString = "_mobile";
			textTutorial.resizeTextMaxSize = 35;
		} else if(platformType != 2) {
			platformString = "_console";
			textTutorial.resizeTextMaxSize = 30;
		}

		fcCheckControlls();
	}

	/// <summary>
	/// Touch controls are shown only for platform type 3 and hidden otherwise.
	/// </summary>
	public void fcCheckControlls () {
		mobileControll.SetActive(false);
		if(platformType == 3 ) {
			mobileControll.SetActive(true);
		}
	}	

	//fading
	public void fcFadePlayerHealth(float _health){
		fadePlayerHealth = _health;
		// The health ratio picks a point on fadeRoundCurve: health 30 of 100 samples the curve at
		// 0.3 and uses the result as the vignette alpha; with fadeOriginalPlayerHealth still 0 the
		// float division gives infinity or NaN.
		fadeRoundCurveValue = fadeRoundCurve.Evaluate(fadePlayerHealth / fadeOriginalPlayerHealth);
		
		blackColorCameraRound.a = fadeRoundCurveValue;
		fadeImageRound.color = blackColorCameraRound;
		// Within 1 point of the maximum the fade canvas is hidden, but never while dead: with a
		// maximum of 100, 99.5 hides it and 99 does not.
		if(_health > fadeOriginalPlayerHealth - 1.0f && playerDead == 0) {
			canvasFadeGameObject.SetActive(false);
		}
	}

	public void fcFadeOriginalPlayerHealth(float _health){
		fadeOriginalPlayerHealth = _health;
	}
	
	void fcStartDamageFadingContinous () {
		StartCoroutine(BlackInAndOutShortPlayerContinous());
	}

	void fcStartPlayerHurtDamage () {
		StartCoroutine(BlackInAndOutShortPlayerHurt());
	}

	/// <summary>
	/// Runs only when no damage fade is active, and the damage message to the player is skipped too
	/// while one runs; it darkens to 0.8, then resets the round image in parallel while the main
	/// image fades out.
	/// </summary>
	IEnumerator BlackInAndOutShortPlayerContinous(){
		if(inFading == 0) {
			inFading = 1;
			player.SendMessage ("fcPlayereDamageContinous");

			if(playerDead == 0) {
				yield return StartCoroutine (BlackInShort());
				StartCoroutine (BlackOutShortRound());
				yield return StartCoroutine (BlackOutShort());
			}
			inFading = 0;
		}
	}

	/// <summary>
	/// Unlike the continuous variant, the player is damaged on every call, and only the visual fade
	/// is skipped while another one runs.
	/// </summary>
	IEnumerator BlackInAndOutShortPlayerHurt(){
		player.SendMessage ("fcDamagePlayerOnce");

		if(inFading == 0) {
			inFading = 1;

			yield return StartCoroutine (BlackInShort());

			// After death the screen stays at the darkness BlackInShort reached.
			if(playerDead == 0) {
				yield return StartCoroutine (BlackOutShort());
			}
			inFading = 0;
		}
	}

	/// <summary>
	/// Sets the round image to blackColor and then waits until blackColorCameraRound's alpha drops
	/// to 0 or below, which happens when fcFadePlayerHealth writes such a curve value.
	/// </summary>
	IEnumerator BlackOutShortRound(){
		blackColorCameraRound = blackColor;
		fadeImageRound.color = blackColor;
		
		while (blackColorCameraRound.a > 0f) {
			yield return null;
		}
	}

	/// <summary>
	/// Fades out at 0.7 alpha per second, so from 0.8 it takes about 1.14 s; while the player is
	/// dead the alpha is frozen and the loop keeps waiting.
	/// </summary>
	IEnumerator BlackOutShort(){
		canvasFadeGameObject.SetActive(true);
		while (blackColorCamera.a > 0f) {
			if(playerDead == 0) {
				blackColorCamera.a -= Time.deltaTime * 0.7f;
				fadeImage.color = blackColorCamera;
			}
			
			yield return null;
		}
	}

	/// <summary>
	/// Starts from blackColor's alpha and darkens at 1 per second up to 0.8, which takes 0.8 s from
	/// 0; if blackColor's alpha is already 0.8 or more, the loop never runs and fadeImage is not
	/// updated.
	/// </summary>
	IEnumerator BlackInShort(){
		blackColorCamera = blackColor;
		
		while (blackColorCamera.a < 0.8f) {
			blackColorCamera.a += Time.deltaTime * 1.0f;
			fadeImage.color = blackColorCamera;
			yield return null;
		}
	}

	void BlackOutOnStart (){
		StartCoroutine(BlackOut());
	}

	/// <summary>
	/// Shows blackColor at once, holds it for 2 s, fades at 1 alpha per second and finally hides
	/// the fade canvas.
	/// </summary>
	IEnumerator BlackOut () {
		canvasFadeGameObject.SetActive(true);
		blackColorCamera = blackColor;
		fadeImage.color = blackColor;
		yield return new WaitForSeconds(2f);
		while (blackColorCamera.a > 0f) {
			blackColorCamera.a -= Time.deltaTime * 1.0f;
			fadeImage.color = blackColorCamera;
			yield return null;
		}
		canvasFadeGameObject.SetActive(false);
	}


	/// <summary>
	/// Zeroes the alpha of the shared blackColor itself, so every later fade that copies blackColor
	/// starts transparent; from 0 this fade reaches opaque in about 1 s.
	/// </summary>
	IEnumerator	BlackIn () {
		blackColor.a = 0f;
		blackColorCamera = blackColor;
		while (blackColorCamera.a < 1f) {
			blackColorCamera.a += Time.deltaTime * 1.0f;
			fadeImage.color = blackColorCamera;
			yield return null;
		}
	}


	/// <summary>
	/// Puts the fade canvas at order 3 next to the touch canvas and the menu above them at 8 before
	/// darkening.
	/// </summary>
	IEnumerator fcCinematicBlackIn () {
		UITouchCanvas.sortingOrder = 3;
		canvasFadeGameObject.SetActive(true);
		fadeScreenCanvas.sortingOrder = 3;
		ingameMenuCanvas.sortingOrder = 8;
		yield return StartCoroutine(BlackInCinematic());
	}

	public void fcHideUI () {
		UITouchCanvas.gameObject.SetActive(false);
	}

	IEnumerator fcCinematicBlackInSleep () {
		canvasFadeGameObject.SetActive(true);
		yield return StartCoroutine(BlackInCinematic());
	}

	/// <summary>
	/// Same as BlackIn but at 1.5 alpha per second, about 0.67 s from transparent to opaque; it
	/// also zeroes blackColor's alpha.
	/// </summary>
	IEnumerator	BlackInCinematic () {
		blackColor.a = 0f;
		blackColorCamera = blackColor;
		while (blackColorCamera.a < 1f) {
			blackColorCamera.a += Time.deltaTime * 1.5f;
			fadeImage.color = blackColorCamera;
			yield return null;
		}
	}

	/// <summary>
	/// White counterpart of BlackOut: holds whiteColor for 2 s, then fades at 1 alpha per second.
	/// </summary>
	IEnumerator WhiteOut(){
		whiteColorCamera = whiteColor;
		fadeImage.color = whiteColor;

		yield return new WaitForSeconds(2f);

		while (whiteColorCamera.a > 0f) {
				whiteColorCamera.a -= Time.deltaTime * 1.0f;
				fadeImage.color = whiteColorCamera;
			
			yield return null;
		}
	}

	/// <summary>
	/// Starts from whiteColor's alpha, so with an alpha of 1 or more it shows the colour and ends
	/// at once.
	/// </summary>
	IEnumerator WhiteIn(){
		whiteColorCamera = whiteColor;
		fadeImage.color = whiteColor;

		while (whiteColorCamera.a < 1f) {
			whiteColorCamera.a += Time.deltaTime * 1.0f;
			fadeImage.color = whiteColorCamera;
			yield return null;
		}
	}

	/// <summary>
	/// Keeps the paused snapshot for the first 2 s, the same span BlackOut holds black, then
	/// switches to the unpaused one even when sounds are muted.
	/// </summary>
	IEnumerator pauseSoundsOnStart () {
		pausedSnapshot.TransitionTo(0.0f);
		yield return new WaitForSeconds (2f);
		unPausedSnapshot.TransitionTo(0.0f);
	}

	/// <summary>
	/// Shows the saved notice for 4.5 s, then clears the tutorial text, including any tutorial line
	/// shown in the meantime.
	/// </summary>
	IEnumerator fcShowGameWasSavedText() {
		textTutorial.text = ltLoad.ltl.fcGT( "ui_game_saved" );
		yield return new WaitForSeconds(4.5f);
		fcHideTutorialText();
	}


	public void fcIngameVolumeDown () {
	}

	public void fcSetInventoryText ( string _forward, string _middle, string _back ){
		inventoryMiddleText.text = _middle;
	}

	public void fcEmptyInventoryText (){
	}

	/// <summary>
	/// 1 hides the arrows and clears all three texts; any other value shows the arrows and leaves
	/// the texts as they are.
	/// </summary>
	public void fcDeactiveInventoryGUI ( int _deactive ){
		if(_deactive == 1) {
			selectLeftButton.SetActive(false);
			selectRightButton.SetActive(false);

			inventoryForwardText.text = string.Empty;
			inventoryMiddleText.text = string.Empty;
			inventoryBackText.text = string.Empty;
		}  else {
			selectLeftButton.SetActive(true);
			selectRightButton.SetActive(true);
		}
	}

	/// <summary>
	/// 1 hides the four touch buttons; any other value shows them.
	/// </summary>
	public void fcDeactiveControllGUI(int _deactive){
		if(_deactive == 1) {
			crouchButton.gameObject.SetActive(false);
			jumpButton.gameObject.SetActive(false);
			throwButton.gameObject.SetActive(false);
			actionButton.gameObject.SetActive(false);
		}  else {
			crouchButton.gameObject.SetActive(true);
			jumpButton.gameObject.SetActive(true);
			throwButton.gameObject.SetActive(true);
			actionButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// continuePlayData 0 selects the saved-game keys; any other value selects the continue-playing
	/// keys.
	/// </summary>
	public void fcSetGamePartSection() {
		int continueGame = PlayerPrefs.GetInt("continuePlayData", 0);
		int levelToLoad = PlayerPrefs.GetInt("loadSavedGameLevelIndexData", 0);
		int lastSavedPoint = PlayerPrefs.GetInt("loadSavedGamePointData", 0);

		if(continueGame == 0) {
			levelToLoad = PlayerPrefs.GetInt("loadSavedGameLevelIndexData", 0);
			lastSavedPoint = PlayerPrefs.GetInt("loadSavedGamePointData", 0);
		} else {
			levelToLoad = PlayerPrefs.GetInt("levelToLoadData", 0);
		    			
			lastSavedPoint = PlayerPrefs.GetInt("DataContinuePlayingLastSavedPoint", 0);
		}

		// Each level index n in 0..9 has two sections, 2n+1 and 2n+2, the second when the save
		// point is 1: level 3 with point 1 gives "8", with point 0 gives "7"; indices outside 0..9
		// leave the number empty.
		string gameSection = string.Empty;
		if(levelToLoad == 0) {
			gameSection = "1";
			if(lastSavedPoint == 1){
				gameSection = "2";
			}
		}

		if(levelToLoad == 1) {
			gameSection = "3";
			if(lastSavedPoint == 1){
				gameSection = "4";
			}
		}

		if(levelToLoad == 2) {
			gameSection = "5";
			if(lastSavedPoint == 1){
				gameSection = "6";
			}
		}

		if(levelToLoad == 3) {
			gameSection = "7";
			if(lastSavedPoint == 1){
				gameSection = "8";
			}
		}

		if(levelToLoad == 4) {
			gameSection = "9";

			if(lastSavedPoint == 1){
				gameSection = "10";
			}
		}

		if(levelToLoad == 5) {
			gameSection = "11";
			if(lastSavedPoint == 1){
				gameSection = "12";
			}
		}

		if(levelToLoad == 6) {
			gameSection = "13";
			if(lastSavedPoint == 1){
				gameSection = "14";
			}
		}

		if(levelToLoad == 7) {
			gameSection = "15";
			if(lastSavedPoint == 1){
				gameSection = "16";
			}
		}

		if(levelToLoad == 8) {
			gameSection = "17";
			if(lastSavedPoint == 1){
				gameSection = "18";
			}
		}

		if(levelToLoad == 9) {
			gameSection = "19";
			if(lastSavedPoint == 1){
				gameSection = "20";
			}
		}
		gamePartSection.text = "  " + ltLoad.ltl.fcGT("ui_saved_game" ) + " - " + gameSection;
	}

	/// <summary>
	/// Starts the alpha pulse run by Update; 1, 2 and 3 pick the crouch, jump and throw images, and
	/// any other index keeps the previously chosen image.
	/// </summary>
	public void fcTutorialButtonStart(int _buttonIndex){
		amplitude = 0f;
		buttonAlpha = 0f;
		tutorialButtonColor.a = 1f;
		tutorialButtonChanging = true;

		if(_buttonIndex == 1) {
			currentTutorialButton = crouchButton;
		}

		if(_buttonIndex == 2) {
			currentTutorialButton = jumpButton;
		}

		if(_buttonIndex == 3) {
			currentTutorialButton = throwButton;
		}
	}

	/// <summary>
	/// Puts the colour captured from crouchButton in Awake back on whichever button pulsed; nothing
	/// happens if no button was ever chosen.
	/// </summary>
	public void fcTutorialButtonStop(){
		if(currentTutorialButton != null) {
			tutorialButtonChanging = false;
			amplitude = 0f;
			buttonAlpha = 0f;
			tutorialButtonColor.a = 1f;
			currentTutorialButton.color = startTutorialButtonColor;
		}
	}

}
