/*
 * These tests drive the door keypad, the computer table with its screens (clock pages, crew list,
 * loading screen, story pages) and the CO2, cleaning room and scanner terminals, each in a
 * simulated engine. Each test adds a component, assigns the fields it checks, lets Wire fill the
 * rest, activates the component and advances frames or seconds. It then asserts translated texts
 * from T, colours, slider values, sound and animation state, and how often a receiver hook was
 * called. Receiver counts let a test prove that a hook fired once and not twice.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// The door keypad and the computer table terminals.
public class TerminalTests : EngineTest {
	/// <summary>
	/// Tests hand this object, or its transform, to a component's hook field and later read how
	/// often it was called with Calls.
	/// </summary>
	static GameObject Rcv() { return Rec().gameObject; }

	/// <summary>
	/// Reads the counter kept by the Receiver component on the hook object.
	/// </summary>
	static int Calls(GameObject go) { return go.GetComponent<Receiver>().count; }

	/// The scene's wiring: each empty text, image, slider, sound or object field gets an object of
	/// its own under the terminal (sounds get a 1 s clip); saveRoot is the terminal itself; strings
	/// are empty, as the inspector keeps them.
	static C Wire<C>(C c) where C : Component {
		foreach (FieldInfo f in c.GetType().GetFields()) {
			Type t = f.FieldType;
			// Fields the test set before calling Wire are kept, so hooks and page lists must be
			// assigned before Wire. Value-type fields such as ints, floats and colours are never
			// null, so Wire leaves them at their defaults.
			if (f.GetValue(c) != null) continue;
			// Strings are checked before the saveRoot name, so a string field is always set to
			// empty and never to the transform.
			if (t == typeof(string)) f.SetValue(c, "");
			else if (f.Name == "saveRoot") f.SetValue(c, c.transform);
			else if (t == typeof(GameObject)) f.SetValue(c, Child(f.Name, c.transform).gameObject);
			else if (t == typeof(Text) || t == typeof(Image) || t == typeof(Slider)) f.SetValue(c, Child(f.Name, c.transform).gameObject.AddComponent(t));
			else if (t == typeof(AudioSource)) {
				var a = Child<AudioSource>(f.Name, c.transform);
				// The clip gets a length of 1 s, so a played sound has a finite duration.
				a.clip = new AudioClip { length = 1f };
				f.SetValue(c, a);
			}
		}
		// Returning the component lets a test chain calls, as in Wire(Add<...>(...)).
		return c;
	}

	// ---- door keypad ----

	/// A started keypad with both sides' buttons, eight screens a side and a door whose leaf has a 1 s clip.
	static computerCodeEnter Keypad(string code = null) {
		var k = Add<computerCodeEnter>("keypad");
		KeypadSides(k);
		k.doorObject = Child("door");
		// The clip is named "open", which is the state name DoorSpeed reads.
		Child<Animation>("leaf", k.doorObject).clip = new AnimationClip { name = "open", length = 1f };
		// The hooks are set before Wire so that Wire keeps them. The empty arrays stand for no
		// extra open or close receivers.
		k.onDoorOpen = Rcv().transform;
		k.onDoorClose = Rcv().transform;
		k.onDoorOpenArray = new Transform[0];
		k.onDoorCloseArray = new Transform[0];
		Wire(k);
		Activate(k);
		// One frame runs after activation before the code is set. When no code is given, the tests
		// below show the door as closed rather than locked, and it opens freely.
		Engine.RunFrames(1);
		if (code != null) k.SendMessage("fcSetCodePassword", code);
		return k;
	}

	static float DoorSpeed(computerCodeEnter k) {
		// The sign of the speed gives the direction: 1 while opening, -1 while closing, and ±2 for
		// the crazy door. The result is 0 when no animation plays.
		return k.openDoorAnimation.isPlaying ? k.openDoorAnimation["open"].speed : 0f;
	}

	[Fact]
	public void J8_RightCodeOpensTheDoorAndClosingLocksItAgain() {
		var k = Keypad("1234");
		Assert.Equal(T("ui_locked"), k.lockedText.text);
		// Typing 1, 2 and 9 and then deleting leaves "12", which the screen masks as "* *". Typing
		// 3 and 4 then completes 1234.
		foreach (string key in new[] { "1", "2", "9" }) k.fcEnterCode(key);
		k.fcDeleteCharCode();
		Assert.Equal("* *", k.enteredPassCodetext.text);
		Assert.Equal(T("ui_enterCode"), k.enterPasscodeText2.text);
		k.fcEnterCode("3");
		k.fcEnterCode("4");
		k.fcCheckCode();
		Assert.Equal(T("ui_passedCode"), k.lockedText.text);
		Assert.True(k.OpenSound.isPlaying);

		k.fcOpenDoor();
		// The open hook fires at once. The animation is still running forward at 1.3 s, and the
		// opened text appears within a further second.
		Assert.Equal(1, Calls(k.onDoorOpen.gameObject));
		Engine.RunSeconds(1.3f);
		Assert.Equal(1f, DoorSpeed(k));
		Engine.RunSeconds(1f);
		Assert.Equal(T("ui_opened"), k.lockedText.text);
		Assert.Equal(T("ui_opened"), k.lockedText2.text);

		k.fcCloseDoor();
		Assert.Equal(T("ui_locked"), k.lockedText.text);
		Assert.Equal(1, Calls(k.onDoorClose.gameObject));
		Engine.RunSeconds(1.3f);
		Assert.Equal(-1f, DoorSpeed(k));
		// Closing sets the locked text again, fires the close hook once, plays the clip backwards
		// and relocks the door.
		Assert.Equal(1, k.locked);
		NoErrors();
	}

	/// <summary>
	/// A wrong code shows the wrong-code text and plays the error sound. An empty code only repeats
	/// the prompt and plays no sound. In both cases the typed code is cleared and the door stays
	/// locked.
	/// </summary>
	[Theory]
	[InlineData("99", "ui_wongCode", "", true)]
	[InlineData("", "", "ui_enterCode", false)]
	public void KeypadRefusesAWrongOrAnEmptyCode(string typed, string lockedKey, string promptKey, bool errorSound) {
		var k = Keypad("1234");
		foreach (char key in typed) k.fcEnterCode(key.ToString());
		k.fcCheckCode();
		Assert.Equal(T(lockedKey), k.lockedText.text);
		Assert.Equal(T(promptKey), k.enterPasscodeText.text);
		Assert.Equal("", k.enteredPassCodetext.text);
		Assert.Equal(errorSound, k.errorSound.isPlaying);
		Assert.False(k.OpenSound.isPlaying);
		Assert.Equal(1, k.locked);
		Assert.Equal("", k.enteredCode);
	}

	[Fact]
	public void LockedDoorRefusesOpen() {
		var k = Keypad("1234");
		k.fcOpenDoor();
		// Even after 3 s the door has not moved and the open hook has not fired. The prompt asks
		// for the code.
		Engine.RunSeconds(3f);
		Assert.Equal(0, k.opened);
		Assert.False(k.openDoorAnimation.isPlaying);
		Assert.Equal(0, Calls(k.onDoorOpen.gameObject));
		Assert.Equal(T("ui_enterCode"), k.enterPasscodeText.text);
	}

	/// Each state closes an open door, shows its text and refuses Open until it is released.
	[Theory]
	[InlineData("fcForceClosedDoor", "ui_forceclosed")]
	[InlineData("fcOutOfServiceDoor", "ui_out_of_service")]
	[InlineData("fcPowerSavingModeDoor", "ui_sys_on_power_saving")]
	public void DoorStateClosesTheDoorAndHoldsItShut(string message, string textKey) {
		var k = Keypad();
		Assert.Equal(T("ui_closed"), k.lockedText.text);
		k.fcOpenDoor();
		Engine.RunSeconds(2.5f);
		// The door is open after 2.5 s. Sending 1 closes it, fires the close hook once and
		// replaces the status text. Open requests made while the state holds do not fire the open
		// hook.
		k.SendMessage(message, 1);
		Assert.Equal(T(textKey), k.lockedText.text);
		Assert.Equal(1, Calls(k.onDoorClose.gameObject));
		Engine.RunSeconds(1.5f);
		k.fcOpenDoor();
		Engine.RunSeconds(1.5f);
		Assert.Equal(1, Calls(k.onDoorOpen.gameObject));
		Assert.Equal(T(textKey), k.lockedText.text);

		// The cast is needed because the constant 0 converts implicitly to an enum, so an uncast 0
		// would pick the SendMessageOptions overload instead of passing 0 as the value.
		k.SendMessage(message, (object)0);
		Assert.Equal(T("ui_closed"), k.lockedText.text);
		k.fcOpenDoor();
		Assert.Equal(2, Calls(k.onDoorOpen.gameObject));
		NoErrors();
	}

	[Fact]
	public void CrazyDoorFlapsUntilSwitchedOff() {
		var k = Keypad();
		k.SendMessage("fcCrazyDoors", 1);
		Assert.Equal(T("ui_out_of_service"), k.lockedText.text);
		// The crazy door starts opening at double speed and reverses after about 1.1 s, which
		// fires the close hook. After a further 1.2 s it is opening again.
		Assert.Equal(2f, DoorSpeed(k));
		Engine.RunSeconds(1.1f);
		Assert.Equal(-2f, DoorSpeed(k));
		Assert.Equal(1, Calls(k.onDoorClose.gameObject));
		Engine.RunSeconds(1.2f);
		Assert.Equal(2f, DoorSpeed(k));

		k.SendMessage("fcCrazyDoors", (object)0);
		Assert.Equal(T("ui_closed"), k.lockedText.text);
		// After the door is switched off, it finishes one last close (close count 2) and stops
		// animating within 5 s. It then opens normally.
		Engine.RunSeconds(5f);
		Assert.Equal(2, Calls(k.onDoorClose.gameObject));
		Assert.False(k.openDoorAnimation.isPlaying);
		k.fcOpenDoor();
		Engine.RunSeconds(2.5f);
		Assert.Equal(T("ui_opened"), k.lockedText.text);
		NoErrors();
	}

	// ---- computer table ----

	static computerTable Table() {
		var c = Add<computerTable>("table");
		// The table gets seven pages, which Wire keeps because they are set first.
		c.computersList = Pages(c.transform, 7);
		Wire(c);
		Activate(c);
		return c;
	}

	static TimeSpan Clock(Text text, string prefixKey) {
		Assert.StartsWith(T(prefixKey), text.text);
		// StartsWith fails the test when the prefix is missing. Otherwise the remainder after the
		// translated prefix is parsed as a TimeSpan.
		return TimeSpan.Parse(text.text.Substring(T(prefixKey).Length));
	}

	[Fact]
	public void J9_TableClockTicksAndPagesSwitch() {
		var c = Table();
		Engine.RunFrames(1);
		Assert.Equal(T("ui_stardate"), c.starDateText.text);
		Assert.Equal(T("ui_sys_off"), c.baseInfoText.text);
		Assert.Equal(Color.red, c.baseInfoText.color);
		// At start the table shows the same page pattern that power-saving mode returns to below.
		Assert.Equal("0100000", Shown(c.computersList));
		TimeSpan earth = Clock(c.localTimeText, "ui_time_loc") + new TimeSpan(18, 25, 17);
		// Earth time is local time plus 18:25:17, wrapped at one day. For example, local 10:00:00
		// gives 28:25:17, which the modulo on ticks per day turns into 04:25:17.
		Assert.Equal(TimeSpan.FromTicks(earth.Ticks % TimeSpan.TicksPerDay), Clock(c.earthTimeText, "ui_time_ear"));

		// Blanking the text shows when the clock next writes it. The text is still blank at 0.9 s
		// and filled again by 1.1 s, so the clock refreshes about once a second.
		c.localTimeText.text = "";
		Engine.RunSeconds(0.9f);
		Assert.Equal("", c.localTimeText.text);
		Engine.RunSeconds(0.2f);
		Clock(c.localTimeText, "ui_time_loc");

		c.SelectTerminalScene(4);
		Assert.Equal("1000100", Shown(c.computersList));
		c.fcSetScreenPowerSavingMode();
		Assert.Equal("0100000", Shown(c.computersList));
		Assert.Equal(T("ui_sys_on_power_saving"), c.baseInfoText.text);
		Assert.Equal(Color.white, c.baseInfoText.color);
		NoErrors();
	}

	[Fact]
	public void J10_CrewListPagesPeopleAndDisconnectFails() {
		var l = Add<computerTableHybernationCrewList>("crew");
		l.crewListIndex = new[] { "crew01", "crew05", "crew02" };
		// Each id gets a blank Person, so the arrays match in length. The shown texts come from
		// translations keyed by the id.
		l.crewList = l.crewListIndex.Select(id => new computerTableHybernationCrewList.Person()).ToArray();
		l.onOpenChamber = Rcv().transform;
		Wire(l);
		Activate(l);
		Engine.RunFrames(1);
		Assert.Equal(T("crew01_name"), l.nameText.text);
		Assert.Equal(T("ui_crew_occupation") + ": " + T("crew01_occupation"), l.occupationText.text);
		Assert.Equal(T("ui_crew_number") + ": " + T("crew01_number"), l.numberText.text);
		Assert.StartsWith(T("ui_crew_pulse") + ": ", l.pulseText.text);
		Assert.False(l.openChamberButton.activeSelf);

		// Moving right selects crew05, which has no name, age or pulse, an open-chamber button and
		// no disconnect button.
		l.fcSelectInCrewRight();
		Assert.Equal("", l.nameText.text + l.ageText.text + l.pulseText.text);
		Assert.True(l.openChamberButton.activeSelf);
		Assert.False(l.disconnectButton.activeSelf);
		l.fcOpenChamber();
		Assert.Equal(1, Calls(l.onOpenChamber.gameObject));

		l.fcSelectInCrewRight();
		Assert.Equal(T("crew02_name"), l.nameText.text);
		Assert.True(l.disconnectButton.activeSelf);
		l.fcDisconnectChamber();
		Assert.Equal("", l.ageText.text + l.pulseText.text);
		// While the disconnect runs, moving left keeps crew02 selected. The error title appears
		// after about 1.1 s, and the life-failure detail appears some 2.5 s later.
		l.fcSelectInCrewLeft();
		Assert.Equal(T("crew02_name"), l.nameText.text);
		Engine.RunSeconds(1.1f);
		Assert.Equal(T("ui_un_error"), l.disconnectError.text);
		Assert.Equal("", l.disconnectErrorInfo.text);
		Engine.RunSeconds(2.5f);
		Assert.Equal(T("ui_farilure_life"), l.disconnectErrorInfo.text);
		Assert.Equal("", l.pulseText.text);
		// Once the failure is shown, moving left works again and reaches crew05, whose name is
		// blank.
		l.fcSelectInCrewLeft();
		Assert.Equal("", l.nameText.text);
		NoErrors();
	}

	[Fact]
	public void J11_LoadingScreenBootsThenRestoresTheInterface() {
		var s = Wire(Add<computerTableLoadingScreen>("loading"));
		// The text starts red so that the next assertion proves booting turns it white.
		s.startBootingText.color = Color.red;
		Activate(s);
		Engine.RunFrames(1);
		s.SendMessage("fcStartBooting");
		s.SendMessage("fcLoadingString");
		Assert.Equal(Color.white, s.startBootingText.color);
		Engine.RunSeconds(1.1f);
		Assert.Equal(T("ui_sys_init") + ". . . ", s.startBootingText.text);
		// The init text holds from 1.1 s to 4.9 s and is replaced by the restore text by 5.1 s.
		Engine.RunSeconds(3.8f);
		Assert.Equal(T("ui_sys_init") + ". . . ", s.startBootingText.text);
		Engine.RunSeconds(0.2f);
		Assert.Equal(T("ui_sys_rest_interface"), s.startBootingText.text);
		NoErrors();
	}

	[Fact]
	public void J12_StoryPagesShowTextsOrErrors() {
		var s = Add<storyText>("story");
		// Each button gets an Image so that Button.image has something to recolour.
		s.menuButtons = Pages(s.transform, 5).Select(b => { b.AddComponent<Image>(); return b.AddComponent<Button>(); }).ToArray();
		s.menuTexts = Pages(s.transform, 5).Select(t => t.AddComponent<Text>()).ToArray();
		s.menuContent = new int[5];
		s.menuColor = Color.black;
		s.menuSelectedColor = Color.green;
		s.logBookTextId = "ui_error_system_damage_protocols";
		// The cursor receiver records which button object the page selection marks as selected.
		var cursor = Child<Receiver>("cursor", s.transform);
		Wire(s);
		Activate(s);
		Engine.RunFrames(1);
		Assert.Equal(T("ui_logbook"), s.menuTexts[3].text);

		// Page 3 shows the log book text. Pages 1 and 4 instead clear the story text and show an
		// error line, and each selection recolours only the chosen button.
		s.fcSelectMenuPage(3);
		Assert.Equal(T("ui_error_system_damage_protocols"), s.storyTextLong.text);
		Assert.Equal("", s.baseInfoErrorText.text);
		Assert.Equal(Color.green, s.menuButtons[3].image.color);
		Assert.Same(s.menuButtons[3].gameObject, cursor.selected);

		s.fcSelectMenuPage(1);
		Assert.Equal("", s.storyTextLong.text);
		Assert.Equal(T("ui_data_corrupted"), s.baseInfoErrorText.text);
		Assert.Equal(Color.black, s.menuButtons[3].image.color);
		Assert.Equal(Color.green, s.menuButtons[1].image.color);

		s.fcSelectMenuPage(4);
		Assert.Equal(T("ui_error_proces"), s.baseInfoErrorText.text);

		// After a note is set, page 2 shows the note text with no error.
		s.SendMessage("fcSetNoteText", "ui_data_recovered");
		s.fcSelectMenuPage(0);
		s.fcSelectMenuPage(2);
		Assert.Equal(T("ui_data_recovered"), s.storyTextLong.text);
		Assert.Equal("", s.baseInfoErrorText.text);

		s.fcSetStoryText("ui_data_recovered");
		s.SendMessage("fcSaveGame", "1");
		// Resetting the id before loading proves that the load restores the saved story text.
		s.logBookTextId = "ui_error_system_damage_protocols";	// a new scene starts with the inspector's id
		s.SendMessage("fcLoadGame", "1");
		Assert.Equal(T("ui_data_recovered"), s.storyTextLong.text);
		NoErrors();
	}

	// ---- CO2, cleaning room, scanner ----

	static corridorPanel Panel() {
		var p = Add<corridorPanel>("corridor panel");
		p.panelText = Child<Text>("text", p.transform);
		Activate(p);
		return p;
	}

	/// The CO2 screen inside a computer table, which passes the player's interaction on.
	static computerTerminalCO2 Co2(computerTable table, corridorPanel panel) {
		// The CO2 screen is a child of the table, and the table gets the interaction messages.
		var c = Add<computerTerminalCO2>("co2", table.transform);
		c.corridorPanel = panel.gameObject;
		c.highCO2COlor = Color.red;
		Wire(c);
		Child<EventSystem>("events");
		Activate(c);
		Engine.RunFrames(1);
		c.fcSetErrorPlaceCO2("ui_navigation");
		return c;
	}

	[Fact]
	public void J13_Co2WarningAlarmAndClearing() {
		var table = Table();
		var panel = Panel();
		var c = Co2(table, panel);
		Assert.Equal(T("ui_warning"), c.warningText.text);
		Assert.Equal(Color.red, c.warningText.color);
		Assert.Equal(T("ui_error_life_suport") + " " + T("ui_navigation") + ".", c.systemErrorInfo.text);
		Assert.Equal(T("ui_navigation"), panel.panelText.text);
		// With an error set, the slider reads 0.9 and the CO2 mark is red.
		Assert.Equal(0.9f, c.CO2SLider.value);
		Assert.Equal(Color.red, c.highCO2.color);

		// Interaction must be on for the alarm button to work, as the next test checks.
		table.SendMessage("interactionInputOn");
		c.fcAlarmButton();
		Assert.True(c.alarmAudioSource.mute);
		Assert.Equal(T("ui_alarm") + "  " + T("off"), c.alarmButtonText.text);

		c.SendMessage("fcClearOffError");
		Assert.Equal(T("ui_syswor"), c.warningText.text);
		Assert.False(c.alarmButton.activeSelf);
		Engine.RunSeconds(10f);
		// After clearing, the slider falls by about 0.05 a second: 0.9 minus 0.5 over 10 s gives
		// 0.4. It then settles between 0.024 and co2MinValue, where the mark turns white.
		Assert.Equal(0.4f, c.CO2SLider.value, 2);
		Assert.Equal(Color.red, c.highCO2.color);
		Engine.RunSeconds(8f);
		Assert.InRange(c.CO2SLider.value, 0.024f, c.co2MinValue);
		Assert.Equal(Color.white, c.highCO2.color);
		Assert.Equal(T("ui_co2_ok"), c.warningInfoText.text);

		// A cleared screen ignores a new error place and keeps the system-working text.
		c.fcSetErrorPlaceCO2("ui_navigation");
		Assert.Equal(T("ui_syswor"), c.warningText.text);
		NoErrors();
	}

	[Fact]
	public void Co2AlarmIgnoredWhileTerminalNotInteractive() {
		var table = Table();
		var c = Co2(table, Panel());
		// A press before interaction is turned on, and a press after it is turned off, both leave
		// the alarm unmuted.
		c.fcAlarmButton();
		Assert.False(c.alarmAudioSource.mute);
		table.SendMessage("interactionInputOn");
		table.SendMessage("interactionInputOff");
		c.fcAlarmButton();
		Assert.False(c.alarmAudioSource.mute);
		Assert.Equal(T("ui_alarm") + "  " + T("on"), c.alarmButtonText.text);
		NoErrors();
	}

	[Fact]
	public void J14_CleaningRoomFillsTheSliderAndNotifies() {
		var c = Add<computerTerminalCleaningRoom>("cleaning");
		c.onStart = Rcv();
		c.onDone = Rcv();
		Wire(c);
		Activate(c);
		Engine.RunFrames(1);
		Assert.Equal(T("ui_decon_ok"), c.warningInfoText.text);
		c.fcSetErrorPlaceCO2("ui_navigation");
		Assert.True(c.startButton.activeSelf);
		Assert.Equal(T("ui_ready_for_decon"), c.warningInfoText.text);

		c.fcStartDecontamination();
		// A second start while cleaning runs is ignored, so the start hook counts once.
		c.fcStartDecontamination();
		Assert.Equal(1, Calls(c.onStart));
		Assert.False(c.startButton.activeSelf);
		Assert.Equal(T("ui_wait_cleaning"), c.systemErrorInfo.text);
		Engine.RunSeconds(13f);
		Assert.Equal(0.5f, c.screenSlider.value, 1);
		Engine.RunSeconds(12f);
		Assert.True(c.screenSlider.gameObject.activeSelf);
		Assert.Equal(0, Calls(c.onDone));
		// The slider is about half full at 13 s. The done hook fires between 25 s and 26 s, when
		// the slider hides.
		Engine.RunSeconds(1f);
		Assert.False(c.screenSlider.gameObject.activeSelf);
		Assert.Equal(1, Calls(c.onDone));
		Assert.Equal(T("ui_decon_ok"), c.warningInfoText.text);
		Assert.Equal("", c.systemErrorInfo.text);

		// After cleaning, a new error place does not bring the start button back.
		c.fcSetErrorPlaceCO2("ui_navigation");
		Assert.False(c.startButton.activeSelf);
		NoErrors();
	}

	static computerTerminalScaner Scanner(corridorPanel panel) {
		var s = Add<computerTerminalScaner>("scanner");
		s.onStartScan = Rcv();
		s.onScanDoneOK = Rcv();
		s.corridorPanel = panel.gameObject;
		Wire(s);
		Activate(s);
		Engine.RunFrames(1);
		s.fcSetErrorPlaceCO2("ui_navigation");
		return s;
	}

	[Fact]
	public void J15_ScanAfterDecontaminationLetsThePlayerIn() {
		var panel = Panel();
		var s = Scanner(panel);
		Assert.Equal(T("ui_warning"), s.warningText.text);
		Assert.Equal(T("ui_toxic_sunstance_detected"), s.warningInfoText.text);
		Assert.True(s.scanButton.activeSelf);
		Assert.Equal(T("ui_navigation"), panel.panelText.text);

		// Scanning succeeds only after decontamination is reported. About 1.2 s after the scan
		// starts, the player may enter and the done hook fires.
		s.SendMessage("fcDecontaminationComplete");
		s.fcStartScaning();
		Assert.Equal(1, Calls(s.onStartScan));
		Assert.Equal(T("ui_scan_runing"), s.systemErrorInfo.text);
		Engine.RunSeconds(1.2f);
		Assert.Equal(T("ui_can_enter"), s.warningText.text);
		Assert.Equal(Color.white, s.warningText.color);
		Assert.False(s.scanButton.activeSelf);
		Assert.Equal(1, Calls(s.onScanDoneOK));
		NoErrors();
	}

	[Fact]
	public void ScanWithoutDecontaminationAsksForCleaning() {
		var s = Scanner(Panel());
		s.fcStartScaning();
		Engine.RunSeconds(1.2f);
		Assert.Equal(T("ui_make_cleaning"), s.systemErrorInfo.text);
		Assert.Equal(T("ui_warning"), s.warningText.text);
		Assert.True(s.scanButton.activeSelf);
		Assert.Equal(0, Calls(s.onScanDoneOK));
		// A failed scan leaves the scan button active, and the scan can be started again.
		s.fcStartScaning();
		Assert.Equal(2, Calls(s.onStartScan));
		NoErrors();
	}
}
