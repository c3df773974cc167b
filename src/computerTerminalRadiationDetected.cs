/*
 * Runs a toxic-substance alarm terminal. Unless isDone is 1, fcSetErrorPlaceCO2 or fcSetError
 * shows the alarm and emergency-shutdown buttons and a red warning, and starts the alarm sound;
 * fcAlarmButton mutes or unmutes it. fcEmergencyShutdown starts fcToxicOut, which sets the slider
 * to 0.7 and drains it through decreseCo2Level. Below co2MinValue, fcClearOffError sets isDone,
 * stops the sound and hides the controls. onEemergencyShutdownStart and onEemergencyShutdown
 * receive fcExucuteFunctions before and after the drain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class computerTerminalRadiationDetected : MonoBehaviour
{

    /// <summary>
    /// Becomes 1 after fcClearOffError. At 1 it makes fcSetError return at once, and it is what
    /// fcSaveGame stores.
    /// </summary>
    public int isDone;
    public int computerState;
    public Text screenHeadLineText;
    public Text warningText;
    public Text warningInfoText;
    public Slider CO2SLider;
    public float co2MinValue = 0.025f;

    public Image highCO2;
    public Color highCO2COlor;
    public Color originalCO2Color;

    public float co2SliderValue;

    public Text CO2Index;
    public Text systemErrorInfo;
    
    public GameObject corridorPanel;

    public GameObject alarmButton;
    public Text alarmButtonText;

    public GameObject emergencySutdownButton;
    public Text emergencySutdownButtonText;

    public string errorPlace;
    public int alarmOff;
    public AudioSource alarmAudioSource;

    public GameObject onEemergencyShutdown;
    public GameObject onEemergencyShutdownStart;
    /// <summary>
    /// Set by fcEmergencyShutdown and never reset in this class, so only the first call starts a
    /// shutdown.
    /// </summary>
    public bool emergencyShutdownInProgress;

    //SAVE GAME

    public Transform saveRoot;
    public string idX;
    public string idY;

    void Awake()
    {
        idX = saveRoot.localPosition.x.ToString("");
        idY = saveRoot.localPosition.y.ToString("");
    }

    void Start()
    {

        fcLoadTexts();
        fcDefaultState();
    }

    private void fcDefaultState()
    {
        // Both buttons stay hidden until fcSetError shows them.
        alarmButton.SetActive(false);
        emergencySutdownButton.SetActive(false);

        warningText.text = ltLoad.ltl.fcGT("ui_syswor");
        warningText.color = Color.white;
        systemErrorInfo.text = "";
        CO2SLider.gameObject.SetActive(false);
    }

    IEnumerator someDelay()
    {
        yield return new WaitForSeconds(8.1f);

        StartCoroutine(fcClearOffError());
    }

	void Update ()
    {
  
    }

    public void fcLoadTexts()
    {

        screenHeadLineText.text = ltLoad.ltl.fcGT("ui_diag");
        // Two spaces separate the words here, matching the text fcAlarmButton writes.
        alarmButtonText.text = ltLoad.ltl.fcGT("ui_alarm") + "  " + ltLoad.ltl.fcGT("on");
        emergencySutdownButtonText.text = ltLoad.ltl.fcGT("ui_emergency_shutdown");

    }

    public void fcSetErrorPlaceCO2(string _errorPlace)
    {
        errorPlace = ltLoad.ltl.fcGT(_errorPlace);
        fcSetError();

        // This runs even when fcSetError returned early for isDone 1, so the corridor panel still
        // gets the place text. BroadcastMessage sends fcSetPanelText to corridorPanel and its
        // children, and RequireReceiver makes Unity log an error if none handles it.
        if (corridorPanel != null)
            corridorPanel.BroadcastMessage("fcSetPanelText", errorPlace, SendMessageOptions.RequireReceiver);
    }

    public void fcSetError()
    {

        // Once cleared, no new error can be shown.
        if (isDone == 1)
            return;

        alarmButton.SetActive(true);
        emergencySutdownButton.SetActive(true);

        warningText.text = ltLoad.ltl.fcGT("ui_warning");
        warningText.color = Color.red;

        warningInfoText.text = ltLoad.ltl.fcGT("ui_toxic_sunstance_detected");

        alarmAudioSource.Play();
    }

    public IEnumerator fcClearOffError()
    {

        // All of this runs before the first yield. By the time decreseCo2Level breaks and
        // fcToxicOut resumes, the alarm is stopped and isDone is 1.
        isDone = 1;
        alarmButton.SetActive(false);
        CO2SLider.gameObject.SetActive(false);

        warningText.text = ltLoad.ltl.fcGT("ui_sys_off");
        warningInfoText.text = "";
        alarmAudioSource.Stop();
        systemErrorInfo.text = "";

        yield return null;
    }

    IEnumerator decreseCo2Level()
    {
        while (co2SliderValue > co2MinValue)
        {
            // Lowers the value by 0.025 per second, so going from 0.7 down past 0.025 takes about
            // 27 s.
            co2SliderValue -= Time.deltaTime * 0.025f;
            CO2SLider.value = co2SliderValue;

            // The clear runs only when the value goes strictly below co2MinValue.
            if (co2SliderValue < co2MinValue)
            {
                StartCoroutine(fcClearOffError());
                break;
            }
            yield return null;
        }
    }

    public void fcAlarmButton()
    {
        if (alarmOff == 0)
        {
            alarmOff = 1;

            alarmAudioSource.mute = true;
            alarmButtonText.text = ltLoad.ltl.fcGT("ui_alarm") + "  " + ltLoad.ltl.fcGT("off");

        }
        else
        {
            alarmOff = 0;

            alarmAudioSource.mute = false;
            alarmButtonText.text = ltLoad.ltl.fcGT("ui_alarm") + "  " + ltLoad.ltl.fcGT("on");

        }

        // Clears the EventSystem selection so the clicked button does not stay selected.
        EventSystem.current.SetSelectedGameObject(null);
    }

    public void fcEmergencyShutdown()
    {
        if (emergencyShutdownInProgress == true)
            return;

        emergencyShutdownInProgress = true;

        StartCoroutine(fcToxicOut());

    }

    private IEnumerator fcToxicOut()
    {
        if (onEemergencyShutdownStart != null)
            onEemergencyShutdownStart.SendMessage("fcExucuteFunctions",SendMessageOptions.RequireReceiver);

        emergencySutdownButton.SetActive(false);
        CO2SLider.gameObject.SetActive(true);
        systemErrorInfo.text = ltLoad.ltl.fcGT("ui_manual_suction");
        highCO2.color = Color.red;
        // Slider start point; together with the drain rate and co2MinValue it sets how long the
        // shutdown lasts.
        co2SliderValue = 0.7f;
        CO2SLider.value = co2SliderValue;
        // Pauses 1 s with the full slider shown before draining starts.
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(decreseCo2Level());

        // Reached after decreseCo2Level ends, that is, after fcClearOffError has already run up to
        // its yield.
        if (onEemergencyShutdown != null)
            onEemergencyShutdown.SendMessage("fcExucuteFunctions", SendMessageOptions.RequireReceiver);
    }

    private void fcSaveGame(string _point)
    {
        PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + _point + "isDone", isDone);
    }

    private void fcLoadGame(string _point)
    {
        isDone = PlayerPrefs.GetInt(Application.loadedLevelName + idX + idY + _point + "isDone", 0);
    }


}
