/*
 * Tests the station and ship terminal screens. Wired builds each screen with child objects for its
 * UI, audio, canvas-group and button fields, and tests then run frames or simulated seconds and
 * check texts, colours, sliders and Receiver counts. Started activates a component and runs one
 * frame, so its methods are called after Awake and Start. Hall assembles the hall terminal with a
 * CO2 screen and a trigger cursor, and Body and MoveTo move a kinematic body into or out of that
 * trigger. Expected texts go through T, the localisation lookup, not literal strings.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// The terminal screens of the station and the ship.
public class ShipTerminalTests : EngineTest {
	/// T as its scene holds it (inactive until Activate): saveRoot is itself, every UI, canvas-group and
	/// audio field and every "...Button" object gets its own child; alarms get a looping clip.
	static C Wired<C>(Transform parent = null) where C : MonoBehaviour {
		C c = Add<C>(typeof(C).Name, parent);
		// Only public fields are visited. Any other field, such as corridorPanel or the receiver
		// targets, stays null for the test to set before activation.
		foreach (FieldInfo f in typeof(C).GetFields()) {
			Type t = f.FieldType;
			if (f.Name == "saveRoot") f.SetValue(c, c.transform);
			else if (t.Namespace == "UnityEngine.UI" || t == typeof(AudioSource) || t == typeof(CanvasGroup)) {
				Component part = Child(f.Name, c.transform).gameObject.AddComponent(t);
				// The clip loops, so isPlaying stays true until the screen itself stops or hides
				// the alarm.
				if (part is AudioSource a) { a.clip = new AudioClip { length = 1f }; a.loop = true; }
				f.SetValue(c, part);
			} else if (t == typeof(GameObject) && f.Name.EndsWith("Button")) f.SetValue(c, Child(f.Name, c.transform).gameObject);
		}
		return c;
	}

	/// Activates and runs the first frame (Awake, Start).
	static C Started<C>(C c) where C : Component {
		Activate(c);
		Engine.RunFrames(1);
		return c;
	}

	static corridorPanel Panel() {
		// A corridor panel with its text, built active with Child. Screens given its object must
		// write the place name into panelText.
		var p = Child<corridorPanel>("corridor panel");
		p.panelText = Child<Text>("panel text");
		return p;
	}

	/// <summary>
	/// Creates an EventSystem, so EventSystem.current is set for screens that read or change the UI
	/// selection.
	/// </summary>
	static void Events() { new GameObject("event system", typeof(EventSystem)); }

	/// Every text shown over the given seconds, frame by frame.
	static HashSet<string> Watch(Text text, float seconds) {
		var seen = new HashSet<string>();
		// Steps one frame at a time and counts 0.02 s per frame, so 24 s is about 1200 frames. The
		// set keeps each distinct text once, which catches lines that are shown only briefly.
		for (int i = 0; i * 0.02f < seconds; i++) {
			Engine.RunFrames(1);
			seen.Add(text.text);
		}
		return seen;
	}

	/// The clock texts are written again within a second, with earth time = local time + 18:25:17.
	static void AssertClockTicks(Text local, Text earth) {
		// The texts are blanked first, so the checks prove they were rewritten within 1.1 s.
		// 18:25:17 is 66317 s. Adding 86400 before the modulo folds a wrap past midnight back into
		// range, and the upper bound 66318 allows for the two reads falling on either side of a
		// second.
		local.text = earth.text = "";
		Engine.RunSeconds(1.1f);
		Assert.StartsWith(T("ui_time_loc"), local.text);
		Assert.StartsWith(T("ui_time_ear"), earth.text);
		TimeSpan l = TimeSpan.Parse(local.text.Substring(T("ui_time_loc").Length));
		TimeSpan e = TimeSpan.Parse(earth.text.Substring(T("ui_time_ear").Length));
		Assert.InRange(((e - l).TotalSeconds + 86400) % 86400, 66317, 66318);
	}

	/// The hall terminal with its glass, nine pages, a CO2 screen and the cursor trigger, as in the scene.
	static computerTerminalHall Hall(out terminalCursor cursor, out computerTerminalCO2 co2) {
		var hall = Wired<computerTerminalHall>();
		Child<MeshRenderer>("glass", Child("content", hall.transform));
		hall.computersList = Pages(hall.transform, 9);
		co2 = Wired<computerTerminalCO2>(hall.transform);
		cursor = Wired<terminalCursor>(hall.transform);
		// The 2-unit trigger box is centred on the cursor at the origin, so a body at zero is
		// inside and one at z 10 is outside.
		var box = cursor.gameObject.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = Vector3.one * 2f;
		cursor.firtsTerminalButton = new GameObject("first button");
		new GameObject("inventory").tag = "playerInventory";
		new GameObject("camera", typeof(Camera)).tag = "MainCamera";
		Events();
		Activate(hall, co2, cursor);
		Engine.RunFrames(1);
		return hall;
	}

	/// A kinematic body with a capsule, away from the cursor.
	static Transform Body(string tag) {
		var go = new GameObject(tag, typeof(CapsuleCollider), typeof(Rigidbody));
		go.tag = tag;
		// Kinematic, so it stays exactly where MoveTo puts it. It starts at z 10, outside the
		// cursor trigger.
		go.GetComponent<Rigidbody>().isKinematic = true;
		go.transform.position = Vector3.forward * 10f;
		return go.transform;
	}

	static void MoveTo(Transform body, Vector3 at) {
		body.position = at;
		// One frame lets the trigger enter or exit be handled before the asserts.
		Engine.RunFrames(1);
	}

	[Fact]
	public void J16_RadiationWarning_ShutdownDrainsClearsAndNotifies() {
		var r = Wired<computerTerminalRadiationDetected>();
		var panel = Panel();
		Receiver start = Rec(), done = Rec();
		// Wired leaves the panel and both receivers null, so they are set before Started.
		r.corridorPanel = panel.gameObject;
		r.onEemergencyShutdownStart = start.gameObject;
		r.onEemergencyShutdown = done.gameObject;
		// The CO2 warning takes a place key. It writes the localised place on the corridor panel
		// and starts the alarm with its button shown.
		Started(r).fcSetErrorPlaceCO2("ui_navigation");
		Assert.Equal(T("ui_warning"), r.warningText.text);
		Assert.Equal(Color.red, r.warningText.color);
		Assert.Equal(T("ui_toxic_sunstance_detected"), r.warningInfoText.text);
		Assert.Equal(T("ui_navigation"), panel.panelText.text);
		Assert.True(r.alarmAudioSource.isPlaying && r.emergencySutdownButton.activeSelf);

		// Shutdown notifies the start receiver once and sets the slider to 0.7. After 20 s the
		// slider is between 0.1 and 0.5 and not yet done. By 29 s it is below co2MinValue: the
		// system is shown off, the alarm is stopped and hidden, isDone is 1 and the done receiver
		// is called once.
		r.fcEmergencyShutdown();
		Assert.Equal(1, start.count);
		Assert.Equal(0.7f, r.CO2SLider.value);
		Assert.Equal(T("ui_manual_suction"), r.systemErrorInfo.text);
		Engine.RunSeconds(20f);
		Assert.InRange(r.CO2SLider.value, 0.1f, 0.5f);
		Assert.Equal(0, done.count);
		Engine.RunSeconds(9f);
		Assert.True(r.CO2SLider.value < r.co2MinValue);
		Assert.Equal(T("ui_sys_off"), r.warningText.text);
		Assert.False(r.alarmAudioSource.isPlaying || r.alarmButton.activeSelf);
		Assert.Equal(1, r.isDone);
		Assert.Equal(1, done.count);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void J17_PressureWarning_ClearingFillsTheBarAndMarksItDone() {
		var p = Started(Wired<computerTerminalPressureLevel>());
		// fcSetError shows the bar empty and red. Clearing turns the fill white within 1 s and
		// fills the bar to 1 by 17 s, then sets isDone, shows system working and hides the bar.
		p.fcSetError();
		Assert.Equal(T("ui_error_pressure_warning"), p.warningInfoText.text);
		Assert.Equal(Color.red, p.warningText.color);
		Assert.True(p.pressureSLider.gameObject.activeSelf);
		Assert.Equal(0f, p.pressureSLider.value);
		Assert.Equal(Color.red, p.fillSlider.color);

		p.SendMessage("fcClearOffError");
		Assert.Equal(T("ui_error_pressure_restore"), p.warningInfoText.text);
		Engine.RunSeconds(1f);
		Assert.Equal(Color.white, p.fillSlider.color);
		Assert.Equal(0, p.isDone);
		Engine.RunSeconds(16f);
		Assert.Equal(1f, p.pressureSLider.value);
		Assert.Equal(1, p.isDone);
		Assert.Equal(T("ui_syswor"), p.warningText.text);
		Assert.Equal(Color.white, p.warningText.color);
		Assert.False(p.pressureSLider.gameObject.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void J18_HighRadiationWarnsByDefault_ClearingShowsSystemWorking() {
		// This screen warns from Start with no call. fcClearOffError switches it within 0.12 s.
		var h = Started(Wired<computerTerminalHighRadiation>());
		Assert.Equal(T("ui_warning"), h.warningText.text);
		Assert.Equal(Color.red, h.warningText.color);
		Assert.Equal(T("ui_high_radiation"), h.warningInfoText.text);
		h.SendMessage("fcClearOffError");
		Engine.RunSeconds(0.12f);
		Assert.Equal(T("ui_syswor"), h.warningText.text);
		Assert.Equal(Color.white, h.warningText.color);
		Assert.Equal(T("ui_radiation_ok"), h.warningInfoText.text);
	}

	[Fact]
	public void J19_EnergyWarnsByDefault_ClearingShowsSystemWorking() {
		var e = Started(Wired<computerTerminalEnergyStatus>());
		Assert.Equal(T("ui_warning"), e.warningText.text);
		Assert.Equal(Color.red, e.warningText.color);
		Assert.Equal(T("ui_error_energy_warning"), e.warningInfoText.text);
		e.SendMessage("fcClearOffError");
		Engine.RunSeconds(0.12f);
		Assert.Equal(T("ui_syswor"), e.warningText.text);
		Assert.Equal(Color.white, e.warningText.color);
		// Unlike high radiation, clearing leaves the info text empty.
		Assert.Equal("", e.warningInfoText.text);
	}

	[Fact]
	public void J20_DiagnosticScreenShowsDamageProtocols() {
		// The diagnostic texts are set at Start, with no call needed.
		var d = Started(Wired<computerTerminalDiagnostikWindowWarningText>());
		Assert.Equal(T("ui_diag"), d.screenHeadLineText.text);
		Assert.Equal(T("ui_error_system_damage_protocols"), d.warningInfoText.text);
		Assert.Equal(T("ui_warning"), d.warningText.text);
		Assert.Equal(Color.red, d.warningText.color);
	}

	[Fact]
	public void J21_HallTerminal_PagesClockAndInteractionReachItsScreens() {
		var hall = Hall(out _, out var co2);
		// The glass sorts at 100. Page 1 is shown at start, and SelectTerminalScene(5) gives
		// "100001000": pages 0 and 5 are shown.
		Assert.Equal(100, hall.terminalGlas.GetComponent<Renderer>().sortingOrder);
		Assert.Equal("010000000", Shown(hall.computersList));
		Assert.Equal(T("ui_sys_off"), hall.baseInfoText.text);
		Assert.Equal(Color.red, hall.baseInfoText.color);
		hall.SelectTerminalScene(5);
		Assert.Equal("100001000", Shown(hall.computersList));
		AssertClockTicks(hall.localTimeText, hall.earthTimeText);

		// Interaction messages sent to the hall must reach the CO2 screen below it and switch its
		// terminalInteractive.
		hall.SendMessage("interactionInputOn");
		Assert.True(co2.terminalInteractive);
		hall.SendMessage("interactionInputOff");
		Assert.False(co2.terminalInteractive);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void J22_ShipTerminal_PagesAndATickingClock() {
		var s = Wired<shipTerminal>();
		// The pages are set before Started because Wired leaves arrays empty. The ship shows page
		// 0 at start, and SelectTerminalScene(2) leaves only page 2 shown.
		s.computersList = Pages(s.transform, 9);
		Started(s);
		Assert.Equal("100000000", Shown(s.computersList));
		Assert.Equal("", s.baseInfoText.text);
		Assert.Equal(T("ui_stardate"), s.starDateText.text);
		s.SelectTerminalScene(2);
		Assert.Equal("001000000", Shown(s.computersList));
		AssertClockTicks(s.localTimeText, s.earthTimeText);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void J23_ShipDiagnostics_ReportsEachSystem_ThenRedirectNotifies() {
		var c = Wired<shipTerminalCheckSystems>();
		var redirect = Rec();
		c.onRedirectionButton = redirect.transform;
		Started(c);
		// Both buttons start hidden. fcActiveCheckSystemButton shows the check button, and
		// pressing it hides the button again and starts the checks.
		Assert.False(c.checkSystemsButton.activeSelf || c.redirectButton.activeSelf);
		c.fcActiveCheckSystemButton();
		Assert.True(c.checkSystemsButton.activeSelf);

		c.fcChechButtonSystems();
		Assert.False(c.checkSystemsButton.activeSelf);
		// Each of the four systems must show an ok line at some frame in 24 s. The last line is
		// the control-systems error, and the redirect button appears within 0.2 s after it.
		HashSet<string> seen = Watch(c.systemErrorInfo, 24f);
		foreach (string system in new[] { "ui_energy", "ui_navigation", "ui_life_support", "ui_struct_inte" })
			Assert.Contains(T("ui_checking") + " " + T(system) + "   <color=lime>" + T("ui_ok") + "</color>", seen);
		Assert.Equal(T("ui_checking") + " " + T("ui_control_systems") + "   <color=red>" + T("ui_error") + "</color>", c.systemErrorInfo.text);
		Assert.False(c.redirectButton.activeSelf);
		Engine.RunSeconds(0.2f);
		Assert.True(c.redirectButton.activeSelf);
		c.fcRedirectionButton();
		Assert.Equal(1, redirect.count);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void J24_ShipControlDisplay_DecontaminationAlarmAndRedirect() {
		var d = Wired<shipTerminalControlDisplay>();
		Receiver start = Rec(), done = Rec(), redirect = Rec();
		d.onStart = start.gameObject;
		d.onDone = done.gameObject;
		d.onRedirectionButton = redirect.transform;
		Events();
		// Decontamination notifies onStart once. At 20 s the slider is between 0.7 and 0.9. By 26
		// s the slider is hidden, onDone has been called once, isDone is 1 and the done text is
		// shown.
		Started(d).fcStartDecontamination();
		Assert.Equal(1, start.count);
		Assert.Equal(T("ui_wait_cleaning"), d.systemErrorInfo.text);
		Engine.RunSeconds(20f);
		Assert.InRange(d.screenSlider.value, 0.7f, 0.9f);
		Engine.RunSeconds(6f);
		Assert.False(d.screenSlider.gameObject.activeSelf);
		Assert.Equal(1, done.count);
		Assert.Equal(1, d.isDone);
		Assert.Equal(T("ui_decon_ok"), d.warningInfoText.text);

		// Each press toggles mute. The label is "alarm", a newline, then "off" or "on".
		d.fcAlarmButton();
		Assert.True(d.alarmAudioSource.mute);
		Assert.Equal(T("ui_alarm") + "\n" + T("off"), d.alarmButtonText.text);
		d.fcAlarmButton();
		Assert.False(d.alarmAudioSource.mute);
		Assert.Equal(T("ui_alarm") + "\n" + T("on"), d.alarmButtonText.text);

		d.fcRedirectionButton();
		Assert.Equal(1, redirect.count);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void J25_ShipSystemsInfo_GaugesDriftToFailure_Co2WarningWithPlace() {
		var s = Wired<shipTerminalSystemsInfo>();
		var panel = Panel();
		s.corridorPanel = panel.gameObject;
		// Ten seconds after fcDecreseSlidersValues the gauges read energy 0.62, CO2 0.3, structure
		// 0.8 and pressure 0.7. By 90 s energy, structure and pressure are at 0.1 or below, while
		// CO2 has reached 1.
		Started(s).fcDecreseSlidersValues();
		Engine.RunSeconds(10f);
		Assert.Equal(0.62f, s.energySlider.value, 2);
		Assert.Equal(0.3f, s.CO2SLider.value, 2);
		Assert.Equal(0.8f, s.strucInteSlider.value, 2);
		Assert.Equal(0.7f, s.pressureSlider.value, 2);
		Engine.RunSeconds(80f);
		Assert.True(s.energySlider.value <= 0.1f && s.strucInteSlider.value <= 0.1f && s.pressureSlider.value <= 0.1f);
		Assert.Equal(1f, s.CO2SLider.value);

		// The CO2 warning shows the alarm button and names the place in the error line ending with
		// ".". It colours highCO2 and writes the place on the panel. Clearing restores the text
		// and colour within 8.2 s.
		s.fcSetErrorPlaceCO2("ui_navigation");
		Assert.True(s.alarmButton.activeSelf);
		Assert.Equal(T("ui_warning"), s.warningText.text);
		Assert.Equal(T("ui_error_life_suport") + " " + T("ui_navigation") + ".", s.systemErrorInfo.text);
		Assert.Equal(s.highCO2COlor, s.highCO2.color);
		Assert.Equal(T("ui_navigation"), panel.panelText.text);
		s.SendMessage("fcClearOffError");
		Engine.RunSeconds(8.2f);
		Assert.Equal(T("ui_syswor"), s.warningText.text);
		Assert.Equal(T("ui_co2_ok"), s.warningInfoText.text);
		Assert.Equal(s.originalCO2Color, s.highCO2.color);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void J26_Hyperdrive_RunButtonAppears_RunningNotifiesAndShowsTheEngine() {
		var h = Wired<shipTerminalHyperSpace>();
		var run = Rec();
		h.onHyperDriveRun = run.transform;
		Started(h);
		// The screen starts offline with the button hidden. Clearing the error shows the button.
		// Pressing it notifies the run receiver once and hides the button, and the text moves to
		// start engine by 0.35 s and to auto about 4 s later.
		Assert.False(h.hyperDriveButton.activeSelf);
		Assert.Equal(T("ui_hyperdrive_offline"), h.hyperDriveOfflineText.text);
		Assert.Equal(Color.red, h.hyperDriveOfflineText.color);

		h.fcSetHyperdriveClearError();
		Assert.True(h.hyperDriveButton.activeSelf);
		Assert.Equal(T("ui_hyperdrive_control"), h.hyperDriveOfflineText.text);
		Assert.Equal(T("ui_hyperdrive_info"), h.hyperDriveErrorText.text);

		h.fcHypeDriveButton();
		Assert.Equal(1, run.count);
		Assert.False(h.hyperDriveButton.activeSelf);
		Engine.RunSeconds(0.35f);
		Assert.Equal(T("ui_start_engine"), h.hyperDriveErrorText.text);
		Engine.RunSeconds(4f);
		Assert.Equal(T("ui_hyperdrive_auto"), h.hyperDriveErrorText.text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void J27_PlayerAtTheCursorMakesTheTerminalInteractive_LeavingUndoesIt() {
		var hall = Hall(out var cursor, out _);
		Transform player = Body("Player");
		Assert.False(cursor.displayCanvas.interactable || cursor.canvasUISide.enabled);

		// The Player body at the origin makes the cursor's canvas interactable, enables the side
		// canvas, makes the hall interactive and selects the first terminal button. Moving the
		// body back to z 10 undoes each of these.
		MoveTo(player, Vector3.zero);
		Assert.True(cursor.isDisplayTrigged && cursor.displayCanvas.interactable && cursor.canvasUISide.enabled);
		Assert.True(hall.terminalInteractive);
		Assert.Same(cursor.firtsTerminalButton, EventSystem.current.currentSelectedGameObject);

		MoveTo(player, Vector3.forward * 10f);
		Assert.False(cursor.isDisplayTrigged || cursor.displayCanvas.interactable || cursor.canvasUISide.enabled);
		Assert.False(hall.terminalInteractive);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void J28_WorldSceneTextShowsTheLocalisedText() {
		var w = Started(Wired<worldSceneText>());
		// The message carries a key. The shown text must be its translation and not the key
		// itself.
		w.SendMessage("fcSetWorldText", "play_game");
		Assert.Equal(T("play_game"), w.sceneText.text);
		Assert.NotEqual("play_game", w.sceneText.text);
	}

	// ---- rules the jobs rest on ----

	[Fact]
	public void ScreenAlarmAnswersOnlyWhileThePlayerIsAtTheCursor() {
		Hall(out _, out var co2);
		Transform crate = Body("Untagged"), player = Body("Player");
		// An untagged body inside the trigger does not count. The alarm answers only while the
		// Player body is inside, so a press after the player leaves keeps alarmOff at 1.
		MoveTo(crate, Vector3.zero);
		co2.fcAlarmButton();
		Assert.Equal(0, co2.alarmOff);

		MoveTo(player, Vector3.zero);
		co2.fcAlarmButton();
		Assert.Equal(1, co2.alarmOff);
		Assert.True(co2.alarmAudioSource.mute);

		MoveTo(player, Vector3.forward * 10f);
		co2.fcAlarmButton();
		Assert.Equal(1, co2.alarmOff);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void FinishedTerminalsIgnoreANewError_ButStillTellTheCorridorPanel() {
		var r = Wired<computerTerminalRadiationDetected>();
		var s = Wired<shipTerminalSystemsInfo>();
		var p = Wired<computerTerminalPressureLevel>();
		corridorPanel rPanel = Panel(), sPanel = Panel();
		r.corridorPanel = rPanel.gameObject;
		s.corridorPanel = sPanel.gameObject;
		// alarmButton is hidden first, so the later assert shows the error left it hidden.
		s.alarmButton.SetActive(false);
		// With isDone set to 1 before activation, new errors leave the warnings, alarms and
		// pressure bar as finished. The place names still reach both corridor panels.
		r.isDone = s.isDone = p.isDone = 1;
		Activate(r, s, p);
		Engine.RunFrames(1);

		r.fcSetErrorPlaceCO2("ui_navigation");
		s.fcSetErrorPlaceCO2("ui_energy");
		p.fcSetError();
		Assert.False(r.alarmButton.activeSelf || r.alarmAudioSource.isPlaying);
		Assert.Equal(T("ui_syswor"), r.warningText.text);
		Assert.False(s.alarmButton.activeSelf);
		Assert.Equal(T("ui_syswor"), p.warningText.text);
		Assert.False(p.pressureSLider.gameObject.activeSelf);
		Assert.Equal(T("ui_navigation"), rPanel.panelText.text);
		Assert.Equal(T("ui_energy"), sPanel.panelText.text);
	}

	[Fact]
	public void APressWhileRunningIsIgnored_ARunAfterTheEndStartsAgain() {
		var r = Wired<computerTerminalRadiationDetected>();
		var d = Wired<shipTerminalControlDisplay>();
		Receiver rStart = Rec(), dStart = Rec();
		r.onEemergencyShutdownStart = rStart.gameObject;
		d.onStart = dStart.gameObject;
		Activate(r, d);
		Engine.RunFrames(1);

		r.fcEmergencyShutdown();
		d.fcStartDecontamination();
		Engine.RunSeconds(2f);
		// Presses 2 s into a run are ignored, leaving one start each. By 29 s the decontamination
		// has ended, so a new press starts it again and the slider is back at 0.
		r.fcEmergencyShutdown();
		d.fcStartDecontamination();
		Assert.Equal(1, rStart.count);
		Assert.Equal(1, dStart.count);
		Engine.RunSeconds(27f);
		d.fcStartDecontamination();
		Assert.Equal(2, dStart.count);
		Assert.Equal(0f, d.screenSlider.value, 1);
	}

	[Fact]
	public void AlarmButtonsMuteAndUnmuteTheAlarm() {
		var r = Wired<computerTerminalRadiationDetected>();
		var s = Wired<shipTerminalSystemsInfo>();
		Events();
		Activate(r, s);
		Engine.RunFrames(1);
		// Both screens toggle mute on each press. The radiation screen separates label and state
		// with two spaces, the systems screen with a newline.
		r.fcAlarmButton();
		s.fcAlarmButton();
		Assert.True(r.alarmAudioSource.mute && s.alarmAudioSource.mute);
		Assert.Equal(T("ui_alarm") + "  " + T("off"), r.alarmButtonText.text);
		Assert.Equal(T("ui_alarm") + "\n" + T("off"), s.alarmButtonText.text);
		r.fcAlarmButton();
		s.fcAlarmButton();
		Assert.False(r.alarmAudioSource.mute || s.alarmAudioSource.mute);
		Assert.Equal(T("ui_alarm") + "  " + T("on"), r.alarmButtonText.text);
		Assert.Equal(T("ui_alarm") + "\n" + T("on"), s.alarmButtonText.text);
	}

	[Fact]
	public void ASavedPageIsReopened_ANeverSavedPointKeepsThePageShown() {
		var hall = Hall(out _, out _);
		var ship = Wired<shipTerminal>();
		ship.computersList = Pages(ship.transform, 9);
		Started(ship);
		foreach (Component t in new Component[] { hall, ship }) {
			GameObject[] pages = t == hall ? hall.computersList : ship.computersList;
			// For both terminals: page 3 is saved under key "1", then page 2 is selected. Loading
			// "1" shows page 3 alone. Loading "2", which was never saved, leaves that page shown.
			t.SendMessage("SelectTerminalScene", 3);
			t.SendMessage("fcSaveGame", "1");
			t.SendMessage("SelectTerminalScene", 2);
			t.SendMessage("fcLoadGame", "1");
			Assert.Equal("000100000", Shown(pages));
			t.SendMessage("fcLoadGame", "2");
			Assert.Equal("000100000", Shown(pages));
		}
		Assert.Empty(Engine.errors);
	}
}
