/*
 * Runs an entry scanner that blocks passage until a decontamination has been reported. Unless
 * isDone is 1, fcSetErrorPlaceCO2 or fcSetError shows a red toxic warning and the scan button.
 * fcStartScaning then waits about 1.1 s and checks isScanOK, which only fcDecontaminationComplete
 * sets. If it is true, the screen returns to its entry-allowed view, isDone becomes 1 and
 * onScanDoneOK receives fcExucuteFunctions. Otherwise a cleaning request is shown and the scan can
 * be retried.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class computerTerminalScaner : MonoBehaviour
{

    public Scan myScan;
    /// <summary>
    /// Stays false until fcDecontaminationComplete runs, unless set in the Inspector. It decides
    /// which branch fcScanEnd takes.
    /// </summary>
    public bool isScanOK;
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

    public GameObject scanButton;
    public Text scanButtonText;

    public string errorPlace;
    public int alarmOff;
    public AudioSource alarmAudioSource;

    public GameObject onStartScan;
    public GameObject onScanDoneOK;
    /// <summary>
    /// Guards fcStartScaning against overlapping scans; fcScanEnd clears it at the end.
    /// </summary>
    public bool scaningInProgress;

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
        systemErrorInfo.text = "";
        // This idle view is the same one fcScanEnd shows after a passing scan.
        warningInfoText.text = ltLoad.ltl.fcGT("ui_toxic_ok");

        scanButton.SetActive(false);
        warningText.color = Color.white;
        warningText.text = ltLoad.ltl.fcGT("ui_can_enter");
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
        scanButtonText.text = ltLoad.ltl.fcGT("ui_start_scan");

        systemErrorInfo.text = "";

    }

    public void fcSetErrorPlaceCO2(string _errorPlace)
    {
        errorPlace = ltLoad.ltl.fcGT(_errorPlace);
        fcSetError();

        // Runs even when fcSetError returned early, so the corridor panel gets the place text
        // regardless of isDone. BroadcastMessage reaches corridorPanel and its children, and
        // RequireReceiver makes Unity log an error when none handles fcSetPanelText.
        if (corridorPanel != null)
            corridorPanel.BroadcastMessage("fcSetPanelText", errorPlace, SendMessageOptions.RequireReceiver);
    }

    public void fcSetError()
    {

        // After a passing scan, errors are ignored and the scan button stays hidden.
        if (isDone == 1)
            return;

        scanButton.SetActive(true);

        warningText.text = ltLoad.ltl.fcGT("ui_warning");
        warningText.color = Color.red;

        warningInfoText.text = ltLoad.ltl.fcGT("ui_toxic_sunstance_detected");
    }

    /// <summary>
    /// Hides the alarm and slider and stops the sound, all before its single yield.
    /// </summary>
    public IEnumerator fcClearOffError()
    {
        isDone = 1;
        alarmButton.SetActive(false);
        CO2SLider.gameObject.SetActive(false);

        warningText.text = ltLoad.ltl.fcGT("ui_emergency_shutdown");
        warningInfoText.text = "";
        alarmAudioSource.Stop();
        systemErrorInfo.text = "";

        yield return null;
    }

    IEnumerator decreseCo2Level()
    {
        while (co2SliderValue > co2MinValue)
        {
            // Lowers the value by 0.05 per second and runs fcClearOffError in the frame the value
            // drops strictly below co2MinValue.
            co2SliderValue -= Time.deltaTime * 0.05f;
            CO2SLider.value = co2SliderValue;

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
            alarmButtonText.text = ltLoad.ltl.fcGT("ui_alarm") + "\n" + ltLoad.ltl.fcGT("off");

        }
        else
        {
            alarmOff = 0;

            alarmAudioSource.mute = false;
            alarmButtonText.text = ltLoad.ltl.fcGT("ui_alarm") + "\n" + ltLoad.ltl.fcGT("on");

        }

        // Clears the EventSystem selection so the clicked button does not stay selected.
        EventSystem.current.SetSelectedGameObject(null);
    }

    public void fcStartScaning()
    {
        if (scaningInProgress == true)
            return;

        scaningInProgress = true;

        StartCoroutine(fcScaning());

    }

    private IEnumerator fcScaning()
    {
        if (onStartScan != null)
            onStartScan.SendMessage("fcExucuteFunctions",SendMessageOptions.RequireReceiver);

        systemErrorInfo.text = ltLoad.ltl.fcGT("ui_scan_runing");

        // Scan time is this 1 s plus the 0.1 s in fcScanEnd before the result appears.
        yield return new WaitForSeconds(1f);
        StartCoroutine(fcScanEnd());

    }

    private IEnumerator fcScanEnd()
    {
        yield return new WaitForSeconds(0.1f);

        if (isScanOK == true)
        {
            systemErrorInfo.text = "";
            warningInfoText.text = ltLoad.ltl.fcGT("ui_toxic_ok");

            scanButton.SetActive(false);
            warningText.color = Color.white;
            warningText.text = ltLoad.ltl.fcGT("ui_can_enter");

            // Set before onScanDoneOK is messaged, so receivers see the terminal as done.
            isDone = 1;

            if (onScanDoneOK != null)
                onScanDoneOK.SendMessage("fcExucuteFunctions", SendMessageOptions.RequireReceiver);


        }
        else
        {
            // isDone stays 0 and the scan button stays visible for another try.
            systemErrorInfo.text = ltLoad.ltl.fcGT("ui_make_cleaning");
        }

        // Reset in both branches, so a failed scan can be repeated.
        scaningInProgress = false;

    }

    /// <summary>
    /// This is the only place in the class where isScanOK becomes true. It stays true, so every
    /// later scan passes.
    /// </summary>
    private void fcDecontaminationComplete()
    {
        isScanOK = true;
    }

    private void fcSaveGame(string _point)
    {
        // The key joins scene name, idX, idY, _point and "isDone". fcLoadGame reads the same key
        // with a default of 0.
        PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + _point + "isDone", isDone);
    }

    private void fcLoadGame(string _point)
    {
        isDone = PlayerPrefs.GetInt(Application.loadedLevelName + idX + idY + _point + "isDone", 0);
    }


}
