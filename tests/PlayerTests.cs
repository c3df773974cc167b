/*
 * Exercises the player-side game code through the simulated engine. Each test builds scene objects
 * with the EngineTest helpers, drives input and runs frames or simulated seconds, then asserts on
 * component fields, PlayerPrefs and Engine.errors. Player, Body and Floor assemble the health
 * holder, the rigidbody controller and the ground, and Press splits a button into a down frame and
 * an up frame. Touches and Touch feed PlayerInputs through two relative pads. Level builds the
 * same savable level twice, with an Engine.Reset between, so a continued game can be checked
 * against what was saved.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// HUD and menus, player health, movement, footsteps, touch controls, platform and screen, save and continue.
public class PlayerTests : EngineTest {
	/// <summary>
	/// Runs after the EngineTest constructor, so each test starts with a reset engine, cleared
	/// PlayerPrefs, Random seeded with 1 and no leftover touch pads.
	/// </summary>
	public PlayerTests() {
		PlayerInputs.deleteArrays();   // a static list: touch pads of an earlier scene must not linger
	}

	/// <summary>
	/// Two distinct clips per surface, named name+"0" and name+"1", so an assert can use Contains
	/// to tell which array a played clip came from.
	/// </summary>
	static AudioClip[] Clips(string name) {
		return new[] { new AudioClip { name = name + "0", length = 0.3f }, new AudioClip { name = name + "1", length = 0.3f } };
	}

	/// <summary>
	/// Tagged Player, with a collider and a rigidbody without gravity, so it can enter triggers
	/// such as the save point without falling. Health starts at 100. Recovery is chosen per test: 0
	/// keeps damage totals exact, and 10 lets J2 watch regeneration. Fill gives every other empty
	/// reference field a child object before activation.
	/// </summary>
	static myPlayer Player(float recovery) {
		var p = Add<myPlayer>("Player");
		p.tag = "Player";
		p.gameObject.AddComponent<CapsuleCollider>();
		p.gameObject.AddComponent<Rigidbody>().useGravity = false;
		p.health = 100f;
		p.healthRecoveryRate = recovery;
		Activate(Fill(p));
		return p;
	}

	/// <summary>
	/// The top face lies at height top because the box is 1 thick and centred at top - 0.5. For
	/// example, top 9 gives a centre of 8.5 and a surface at 9. The tag lets a test choose the
	/// surface kind.
	/// </summary>
	static void Floor(float top, float size, string tag = "Untagged") {
		var f = new GameObject("Floor") { tag = tag }.AddComponent<BoxCollider>();
		f.size = new Vector3(size, 1f, size);
		f.transform.position = new Vector3(0f, top - 0.5f, 0f);
	}

	/// The player body (capsule 2 high) standing at feet height y, its camera (with HeadBob) under the head.
	static RigidbodyFirstPersonController Body(float y, bool gravity, GameObject on = null) {
		// With on given, the controller goes on that object (LongFall passes the Player) so fall
		// damage reaches its health. Otherwise a fresh inactive Body is used. Centre y + 1 puts
		// the feet of the 2-high capsule at y.
		var c = on != null ? on.AddComponent<RigidbodyFirstPersonController>() : Add<RigidbodyFirstPersonController>("Body");
		c.transform.position = new Vector3(0f, y + 1f, 0f);
		var rb = c.GetComponent<Rigidbody>();
		rb.useGravity = gravity;
		rb.mass = 10f;
		c.advancedSettings.groundCheckDistance = 0.1f;
		c.cameraParent = Child("Head", c.transform);
		c.cam = Child<Camera>("Camera", c.cameraParent);
		// HeadBob is pointed at this controller. PlayerSounds later reaches the same HeadBob
		// through the camera.
		c.cam.gameObject.AddComponent<HeadBob>().controller = c;
		Activate(c);
		return c;
	}

	/// <summary>
	/// Holds the button for exactly one frame and then releases it for one frame. The code
	/// therefore sees one down and one up, and the reaction has settled before the asserts.
	/// </summary>
	static void Press(string button) {
		Input.PressButton(button);
		Engine.RunFrames(1);
		Input.ReleaseButton(button);
		Engine.RunFrames(1);
	}

	// ---- HUD, pause and quit menu ----

	[Fact]
	public void J1_HudShowsMenuTextsPausesResumesAndQuits() {
		// These prefs are set before Hud so its first frame reads them. With them, both mixers
		// must read -40 dB and the saved-game label must end in " - 8".
		PlayerPrefs.SetFloat("VolumeData", 0.5f);
		PlayerPrefs.SetInt("loadSavedGameLevelIndexData", 3);
		PlayerPrefs.SetInt("loadSavedGamePointData", 1);
		var h = Hud();
		Engine.RunFrames(1);
		float menuDb, gameDb;
		Assert.True(h.menuAudioMixer.GetFloat("masterVolumeMenu", out menuDb));
		Assert.True(h.ingameAudioMixer.GetFloat("ingameVolume", out gameDb));
		Assert.Equal(-40f, menuDb);
		Assert.Equal(-40f, gameDb);
		Assert.Equal(T("menu_continue"), h.continueText.text);
		Assert.Equal(T("main_menu_yes"), h.YesText.text);
		Assert.Equal("  " + T("ui_saved_game") + " - 8", h.gamePartSection.text);

		// The first Cancel pauses: timeScale 0, the menu is shown and Continue is selected. The
		// second Cancel resumes.
		Press("Cancel");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(h.ingameMenuGameObject.activeSelf);
		Assert.Equal(h.buttonContinue, EventSystem.current.currentSelectedGameObject);
		Press("Cancel");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(h.ingameMenuGameObject.activeSelf);

		// Quitting first opens the modal window. Only fcYes writes the flag and requests the
		// loading scene.
		h.fcGoToMainMenu();
		Assert.True(h.modalWindow.activeSelf);
		Assert.Equal(T("main_menu_ig"), h.modalWindowText.text);
		h.fcYes();
		Assert.Equal(1, PlayerPrefs.GetInt("fromGameToMainMenuData"));
		Assert.Equal("loadingScreen", Application.lastLoadRequest);

		// Restart stores the loaded level index (4 here) and the restart flag in PlayerPrefs.
		Application.loadedLevel = 4;
		h.fcRestartGame();
		Assert.Equal(4, PlayerPrefs.GetInt("levelToLoadRestartData"));
		Assert.Equal(1, PlayerPrefs.GetInt("isRestartSceneData"));
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(false, 0, 0f)]      // nothing saved: full volume
	[InlineData(true, 1, -80f)]     // mute wins over the saved volume
	public void SoundSettings_DefaultToFullVolumeAndMuteSilencesBothMixers(bool saved, int mute, float db) {
		// The saved volume 0.7 must stay stored unchanged even though mute decides what the mixers
		// get.
		if (saved) PlayerPrefs.SetFloat("VolumeData", 0.7f);
		PlayerPrefs.SetInt("muteSoundsData", mute);
		var h = Hud();
		Engine.RunFrames(1);
		float menuDb, gameDb;
		h.menuAudioMixer.GetFloat("masterVolumeMenu", out menuDb);
		h.ingameAudioMixer.GetFloat("ingameVolume", out gameDb);
		Assert.Equal(db, menuDb);
		Assert.Equal(db, gameDb);
		if (saved) Assert.Equal(0.7f, PlayerPrefs.GetFloat("VolumeData"));
	}

	[Fact]
	public void CancelWithQuitDialogOpen_ClosesTheDialogAndStaysPaused() {
		// With the quit dialog open, Continue is not interactable. Cancel then only closes the
		// dialog and restores Continue, leaving the pause menu open and timeScale at 0.
		var h = Hud();
		Engine.RunFrames(1);
		Press("Cancel");
		h.fcGoToMainMenu();
		Assert.False(h.buttonContinue.GetComponent<Button>().interactable);
		Press("Cancel");
		Assert.False(h.modalWindow.activeSelf);
		Assert.False(h.modalWindowPage);
		Assert.True(h.buttonContinue.GetComponent<Button>().interactable);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(h.ingameMenuGameObject.activeSelf);
	}

	[Fact]
	public void PauseWhileDead_RestartsInsteadAndCancelIsIgnored() {
		var h = Hud();
		Engine.RunFrames(1);
		Application.loadedLevel = 2;
		// After fcPlayerIsDead, Cancel does nothing and fcMenuPause becomes a restart. timeScale
		// stays 1, the loading scene is requested and level index 2 is saved.
		h.SendMessage("fcPlayerIsDead", 1);
		Press("Cancel");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Application.lastLoadRequest);
		h.fcMenuPause();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("loadingScreen", Application.lastLoadRequest);
		Assert.Equal(2, PlayerPrefs.GetInt("levelToLoadRestartData"));
		Assert.Empty(Engine.errors);
	}

	// ---- player health and death ----

	[Fact]
	public void J2_DamageFlashesRegeneratesToStartAndContinuousDamageKills() {
		var h = Hud();
		var p = Player(10f);
		Engine.RunSeconds(3.5f);   // past the opening black fade
		Assert.True(h.fadeImage.color.a <= 0f);

		// 30 damage takes health from 100 to 70 at once and starts the pain sound. The red flash
		// shows on the next frame.
		p.SendMessage("fcStartPlayerDamageOnce", 30f);
		Assert.Equal(70f, p.health);
		Assert.True(p.painAudioSource.isPlaying);
		Engine.RunFrames(1);
		Assert.True(h.fadeImage.color.a > 0.5f);
		// At recovery rate 10 the lost 30 points return within the 5 s. Health stops at 100, and
		// the fade canvas is turned off.
		Engine.RunSeconds(5f);
		Assert.Equal(100f, p.health);   // never past the start value
		Assert.False(h.canvasFadeGameObject.activeSelf);

		// Continuous damage (70, 1) leaves 30 to 32 health after 3.1 s without killing. A later
		// repeat kills, which marks both the player and the HUD dead and makes the body kinematic.
		p.SendMessage("fcStartDamageContinous", new Vector2(70f, 1f));
		Engine.RunSeconds(3.1f);
		Assert.InRange(p.health, 30f, 32f);
		Assert.Equal(0, p.playerDead);
		Engine.RunSeconds(2.5f);   // the next repeat after the running fade
		Assert.Equal(1, p.playerDead);
		Assert.Equal(1, h.playerDead);
		Assert.True(p.GetComponent<Rigidbody>().isKinematic);

		// Four seconds after death the menu opens: Continue is relabelled restart, the game is
		// paused and Continue is selected.
		Engine.RunSeconds(4f);
		Assert.Equal(T("menu_restart"), h.continueText.text);
		Assert.True(h.ingameMenuGameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(h.buttonContinue, EventSystem.current.currentSelectedGameObject);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void DeadPlayer_TakesNoFurtherDamage() {
		Hud();
		var p = Player(0f);
		Engine.RunFrames(1);
		// 100 damage on 100 health kills at once. Recovery 0 keeps health at exactly 0, so the two
		// later kinds of damage can be shown to change nothing.
		p.playerDamage(100f);
		Assert.Equal(1, p.playerDead);
		p.SendMessage("fcStartPlayerDamageOnce", 10f);
		p.SendMessage("fcStartDamageContinous", new Vector2(10f, 0.5f));
		Engine.RunSeconds(5f);
		Assert.Equal(0f, p.health);
		Assert.Empty(Engine.errors);
	}

	// ---- player movement ----

	[Fact]
	public void J3_InputsMoveTurnCrouchJumpAndFreezeTheBody() {
		Floor(0f, 100f);
		// With no gravity the body stays at feet height 0 on the floor. Half a second lets the
		// ground check settle before Grounded is read.
		var c = Body(0f, false);
		Engine.RunSeconds(0.5f);
		Assert.True(c.Grounded);

		// Forward axis 1 held for 0.5 s must carry the body past z 1.
		Input.SetAxis("Vertical", 1f);
		Engine.RunFrames(1);
		Assert.Equal(c.ForwardSpeed, c.CurrentTargetSpeed);	// walking: no run bonus
		Engine.RunSeconds(0.5f);
		Input.SetAxis("Vertical", 0f);
		Assert.True(c.transform.position.z > 1f);
		Engine.RunSeconds(1f);
		float z = c.transform.position.z;
		// While frozen, sideways input must move nothing: z keeps its value and x stays 0.
		c.SendMessage("fcFreezPlayer", true);
		Input.SetAxis("Horizontal", 1f);
		Engine.RunSeconds(0.5f);
		Assert.Equal(z, c.transform.position.z);
		Assert.Equal(0f, c.transform.position.x);
		Input.SetAxis("Horizontal", 0f);
		c.SendMessage("fcFreezPlayer", false);

		// 10 on Mouse X in one frame must turn the body 20 degrees. 100 on Mouse Y pitches the
		// camera past its limit.
		Input.SetAxis("Mouse X", 10f);
		Input.SetAxis("Mouse Y", 100f);
		Engine.RunFrames(1);
		Input.SetAxis("Mouse X", 0f);
		Input.SetAxis("Mouse Y", 0f);
		Assert.Equal(20f, c.transform.localEulerAngles.y, 3);
		Assert.Equal(270f, c.cam.transform.localEulerAngles.x, 3);   // clamped at -90

		// One second after Crouch the capsule is 4/3 high instead of 2.
		Press("Crouch");
		Engine.RunSeconds(1f);
		Assert.Equal(RigidbodyFirstPersonController.CrouchStatus.Crouched, c.currCrouch);
		Assert.Equal(4f / 3f, c.GetComponent<CapsuleCollider>().height, 4);

		Press("Jump");   // stands up and jumps
		Assert.True(c.Jumping);
		Assert.True(c.playerRig.velocity.y > 0f);
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(false, 0.5f)]   // in the air
	[InlineData(true, 0.2f)]    // just landed: the 0.4 s pause
	public void Jump_DoesNothingInTheAirOrRightAfterLanding(bool floor, float wait) {
		// Without a floor the body is never grounded. With a floor, 0.2 s falls inside the landing
		// pause. In both cases there must be no jump and no vertical speed.
		if (floor) Floor(0f, 100f);
		var c = Body(0f, false);
		Engine.RunSeconds(wait);
		Press("Jump");
		Assert.False(c.Jumping);
		Assert.Equal(0f, c.playerRig.velocity.y);
	}

	[Theory]
	[InlineData(9f, 1, -899f)]   // more than 4 down: 999
	[InlineData(3f, 0, 80f)]     // 2 to 4 down: hurt 20 once, through the HUD
	public void LongFall_DamagesThePlayer(float ledge, int dead, float health) {
		Hud();
		Floor(0f, 100f);
		Floor(ledge, 2f);
		// Gravity is on, and walking forward for 3 s carries the body off the 2-wide ledge onto
		// the floor at 0. Recovery 0 keeps the results exact: 100 - 999 = -899, and 100 - 20 = 80.
		var p = Player(0f);
		var c = Body(ledge, true, p.gameObject);
		Input.SetAxis("Vertical", 1f);
		Engine.RunSeconds(3f);
		Assert.Equal(dead, p.playerDead);
		Assert.Equal(health, p.health, 0);
		Assert.Empty(Engine.errors);
	}

	// ---- footsteps ----

	/// The player's sounds with metal and carpet step clips, following the body and its head bob.
	static PlayerSounds Sounds(RigidbodyFirstPersonController c) {
		// Returned inactive, so each test can add its own clips before calling Activate(Fill(s)).
		var s = Add<PlayerSounds>("Sounds");
		s.controller = c;
		s.head = c.cam.GetComponent<HeadBob>();
		s.audio_Steps = Clips("metal");
		s.audio_StepsCarpet = Clips("carpet");
		return s;
	}

	[Fact]
	public void J4_WalkingStepsOnMetalAndJumpAndLandingSound() {
		Floor(0f, 100f);
		var c = Body(0f, false);
		var s = Sounds(c);
		s.audio_Jumps = Clips("jump");
		s.audio_LandDeffault = Clips("land");
		s.audio_LandMetal = Clips("landMetal");
		Activate(Fill(s));
		// Standing still for 0.5 s must play no step.
		Engine.RunSeconds(0.5f);
		Assert.False(s.as_Step.isPlaying);

		// One second of walking on the untagged floor gives ground type Metal and a metal step
		// clip played at volume 1.
		Input.SetAxis("Vertical", 1f);
		Engine.RunSeconds(1f);
		Input.SetAxis("Vertical", 0f);
		Assert.Equal(GroundType.Metal, c.currGroundType);
		Assert.Contains(s.as_Step.clip, s.audio_Steps);
		Assert.True(s.as_Step.isPlaying);
		Assert.Equal(1f, s.as_Step.volume);

		Engine.RunSeconds(1f);
		// Gravity is switched on only now, so the jump comes back down and a landing follows.
		c.playerRig.useGravity = true;
		Press("Jump");
		Engine.RunFrames(2);
		Assert.Contains(s.as_Jump.clip, s.audio_Jumps);
		Assert.True(s.as_Jump.isPlaying);
		// Two frames after the jump its sound plays and no landing has happened yet. By 1.2 s
		// later the landing has picked a metal clip.
		Assert.False(s.as_Land.isPlaying);
		Engine.RunSeconds(1.2f);
		Assert.Contains(s.as_Land.clip, s.audio_LandMetal);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Steps_OnObstaclesPickCarpetClips() {
		// A floor tagged Obstacles reads as Deffault ground and selects carpet clips.
		Floor(0f, 100f, "Obstacles");
		var c = Body(0f, false);
		var s = Sounds(c);
		Activate(Fill(s));
		Input.SetAxis("Vertical", 1f);
		Engine.RunSeconds(1f);
		Assert.Equal(GroundType.Deffault, c.currGroundType);
		Assert.Contains(s.as_Step.clip, s.audio_StepsCarpet);
	}

	// ---- touch controls ----

	static UITouchPad Pad(Transform parent, string name, string x, string y) {
		var p = Add<UITouchPad>(name, parent);
		p.controlStyle = UITouchPad.ControlStyle.Relative;
		p.horizontalAxisName = x;
		p.verticalAxisName = y;
		return p;
	}

	static TouchChecker Touches() {
		Activate(Add<ScreenScript>("Screen"));
		var t = Add<TouchChecker>("Touch");
		// Pad 0 drives the movement axes and pad 1 the look axes. ScreenScript is active first,
		// and one frame after activation the pads have run Awake and Start.
		t.pady = new[] { Pad(t.transform, "Move", "Horizontal", "Vertical"), Pad(t.transform, "Look", "Mouse X", "Mouse Y") };
		Activate(Fill(t), t.pady[0], t.pady[1]);
		Engine.RunFrames(1);
		return t;
	}

	static void Touch(params (float x, TouchPhase phase)[] touches) {
		var all = new Touch[touches.Length];
		// Each touch gets fingerId equal to its place in the call and y 500. In these tests x 100
		// or 200 lands on the move pad and x 1400 or 1500 on the look pad. Touches stay set until
		// replaced, so tests clear them with SetTouches() after an end.
		for (int i = 0; i < all.Length; i++) all[i] = new Touch { fingerId = i, position = new Vector2(touches[i].x, 500f), phase = touches[i].phase };
		Input.SetTouches(all);
		Engine.RunFrames(1);
	}

	[Fact]
	public void J5_LeftHalfTouchDragsTheMoveAxesAndReleaseZeroesThem() {
		var t = Touches();
		// 800 by 600 times 2.75 gives 2200 by 1650.
		Assert.Equal(new Vector2(800f * 2.75f, 600f * 2.75f), t.UIBtnsScaler.referenceResolution);

		// A touch beginning on the left takes the move pad with finger 0. The look pad stays free
		// at -1.
		Touch((100f, TouchPhase.Began));
		Assert.Equal(0, t.pady[0].m_Id);
		Assert.Equal(-1, t.pady[1].m_Id);
		// Dragging 100 to the right and holding for 0.2 s gives Horizontal 1 with no vertical
		// part.
		Touch((200f, TouchPhase.Moved));
		Engine.RunSeconds(0.2f);
		Assert.Equal(1f, PlayerInputs.getAxis("Horizontal"), 4);
		Assert.Equal(0f, PlayerInputs.getAxis("Vertical"));

		// An Ended touch frees the pad and zeroes its axis. A Canceled touch must also free it.
		Touch((200f, TouchPhase.Ended));
		Input.SetTouches();
		Assert.Equal(0f, PlayerInputs.getAxis("Horizontal"));
		Assert.Equal(-1, t.pady[0].m_Id);
		Touch((100f, TouchPhase.Began));
		Touch((100f, TouchPhase.Canceled));
		Input.SetTouches();
		Assert.Equal(-1, t.pady[0].m_Id);

		Object.Destroy(t.gameObject);   // touch controls gone: the engine's axis again
		Engine.RunFrames(1);
		Input.SetAxis("Horizontal", 0.5f);
		Assert.Equal(0.5f, PlayerInputs.getAxis("Horizontal"));
	}

	[Fact]
	public void LiftingTheFirstFinger_KeepsTheSecondPadOnItsFinger() {
		var t = Touches();
		// Finger 0 holds the move pad and finger 1 the look pad. When finger 0 lifts, the
		// remaining touch becomes index 0, and the look pad must follow it to id 0. Dragging that
		// finger 100 to the left then gives Mouse X -1 and Horizontal 0.
		Touch((100f, TouchPhase.Began));
		Touch((100f, TouchPhase.Stationary), (1500f, TouchPhase.Began));
		Assert.Equal(1, t.pady[1].m_Id);
		Touch((100f, TouchPhase.Ended), (1500f, TouchPhase.Stationary));
		Assert.Equal(0, t.pady[1].m_Id);
		Touch((1400f, TouchPhase.Moved));
		Engine.RunSeconds(0.2f);
		Assert.Equal(-1f, PlayerInputs.getAxis("Mouse X"), 4);
		Assert.Equal(0f, PlayerInputs.getAxis("Horizontal"));
		Assert.Empty(Engine.errors);
	}

	// ---- platform and screen ----

	[Theory]
	[InlineData(RuntimePlatform.WindowsEditor, 1, 1, 22.946f)]
	[InlineData(RuntimePlatform.LinuxPlayer, 3, 1, 22.946f)]
	[InlineData(RuntimePlatform.WebGLPlayer, 5, 2, 22.946f)]
	[InlineData(RuntimePlatform.Android, 8, 3, 45.891f)]   // low resolution setting halves dpi
	[InlineData(RuntimePlatform.WSAPlayerX64, 12, 0, 22.946f)]
	public void J6_PlatformCodesTypesAndScreenDiagonal(RuntimePlatform platform, int code, int type, float inches) {
		// Each platform maps to a code and a type. With screenResolutionData 0 the diagonal is
		// 22.946 inches, and on Android it is doubled to 45.891.
		Application.platform = platform;
		PlayerPrefs.SetInt("screenResolutionData", 0);
		Assert.Equal(code, runtimePlatform.fcGetPlatform());
		Assert.Equal(type, runtimePlatform.fcGetPlatformType());
		Assert.Equal(inches, runtimePlatform.fcGetLenghtOfDiagonalInInch(), 2);
	}

	[Theory]
	[InlineData(1836, 3264, 0f, 306f, 1.5f)]    // portrait turned landscape; no dpi reported: 306
	[InlineData(1920, 1080, 720f, 720f, 0.725f)]  // small scale pulled up toward 1
	public void ScreenScript_LandscapeSizeDpiAndDampedUIScale(int w, int h, float dpi, float expectedDpi, float scale) {
		// Sizes are sorted into landscape order, so 1836 by 3264 becomes 3264 wide and 1836 high.
		// A dpi of 0 is replaced by 306, while a reported 720 is kept.
		Screen.width = w;
		Screen.height = h;
		Screen.dpi = dpi;
		Activate(Add<ScreenScript>("Screen"));
		Assert.Equal(Math.Max(w, h), ScreenScript.screenWidth);
		Assert.Equal(Math.Min(w, h), ScreenScript.screenHeight);
		Assert.Equal(expectedDpi, ScreenScript.dpi);
		Assert.Equal(scale, ScreenScript.UIScale, 3);
	}

	// ---- save and continue ----

	static computerCodeEnter Door(Transform root) {
		// Keypad sides with eight screens each, and a door wing with a 1 s "open" clip. Fill
		// leaves onDoorOpen and onDoorClose null.
		var d = Add<computerCodeEnter>("Door", root);
		KeypadSides(d);
		d.doorObject = Child("DoorObject", d.transform);
		Child<Animation>("Wing", d.doorObject).clip = new AnimationClip { name = "open", length = 1f };
		return Fill(d, "onDoorOpen", "onDoorClose");
	}

	/// One level: the HUD, and under the level root a save point (point 1, at z 10), a generator, a door terminal.
	static (myPlayer, GeneratorSmall, computerCodeEnter, Receiver) Level() {
		// J7 builds this level twice, so everything a save must bring back is created the same way
		// each time: level index 2, save point 1 with a trigger box at z 10, a generator whose
		// on-target is a Receiver, and the door. The player comes last under the level root, and
		// two frames run Awake and Start.
		Application.loadedLevel = 2;
		var hud = Hud();
		var root = new GameObject("Level").transform;
		var point = Add<saveGamePoint>("SavePoint", root);
		point.pointIndex = 1;
		point.transform.position = new Vector3(0f, 0f, 10f);
		point.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		var g = Add<GeneratorSmall>("Generator", root);
		var on = Add<Receiver>("OnGeneratorOn", root);
		g.OnGeneratorOn = on.transform;
		g.matOn = new Material((Shader)null) { name = "on" };
		g.matOff = new Material((Shader)null) { name = "off" };
		var d = Door(root);
		Activate(point, Fill(g), on, d);
		var p = Player(0f);
		p.transform.SetParent(root, false);
		Engine.RunFrames(2);
		return (p, g, d, on);
	}

	[Fact]
	public void J7_SavePointStoresStateAndAContinuedSceneRestoresIt() {
		var (p, g, d, _) = Level();
		// Plug the fuse, switch the generator on, open the door and take 25 damage. Three seconds
		// let the door reach state 1.
		g.setFusePlugged();
		g.btnGeneratorOnOff();
		d.fcOpenDoor();
		p.playerDamage(25f);
		Engine.RunSeconds(3f);
		Assert.Equal(1, d.doorState);

		p.transform.position = new Vector3(0f, 0f, 10f);   // walks into the save point
		Engine.RunFrames(1);
		// Entering the point saves point 1 and level 2, and the HUD shows the saved message.
		Assert.Equal(1, PlayerPrefs.GetInt("loadSavedGamePointData"));
		Assert.Equal(2, PlayerPrefs.GetInt("loadSavedGameLevelIndexData"));
		Assert.Equal(T("ui_game_saved"), Object.FindObjectOfType<mainUIcontroll>().textTutorial.text);

		Engine.Reset();   // the game is continued later in a new scene
		// The new scene reads the saved state: the generator is on with its sound and the "on"
		// material, its receiver is called once, the door is open with its animation playing, and
		// health is 100 - 25 = 75.
		PlayerPrefs.SetInt("continuePlayData", 1);
		var (p2, g2, d2, on2) = Level();
		Assert.Equal(1, g2.generatorON);
		Assert.True(g2.soundsLoop.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("on", g2.diodeRenderer.sharedMaterial.name);
		Assert.Equal(1, on2.count);
		Assert.Equal(1, d2.opened);
		Assert.Equal(T("ui_opened"), d2.lockedText.text);
		Assert.True(d2.openDoorAnimation.isPlaying);
		Assert.Equal(75f, p2.health);
		Assert.Empty(Engine.errors);
	}
}
