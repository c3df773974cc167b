/*
 * Runs a decontamination terminal screen. Start fills the heading and puts the screen in its idle
 * state. fcSetError arms it by showing the start button, and fcStartDecontamination fills a
 * progress slider from 0 to 1 before fcDecontaminationEnd marks the terminal done. GameObjects in
 * onStart and onDone receive fcExucuteFunctions at the start and end of a run. Once isDone is 1,
 * later fcSetError calls return at once, and decontaminationInProgress blocks a second run while
 * one is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class computerTerminalCleaningRoom : MonoBehaviour
{

    /// <summary>
    /// 0 until a run or fcClearOffError finishes. At 1 it blocks fcSetError, and it is the value
    /// fcSaveGame stores.
    /// </summary>
    public int isDone;
    public int computerState;
    public Text screenHeadLineText;
    public Text warningText;
    public Text warningInfoText;
    public Slider screenSlider;
    public float co2MinValue = 0.025f;

    public Image highCO2;
    public Color highCO2COlor;
    public Color originalCO2Color;

    /// <summary>
    /// Progress shared by the slider coroutines and written to screenSlider each frame. It is reset
    /// to 0 when a run starts.
    /// </summary>
    public float co2SliderValue;

    public Text CO2Index;
    public Text systemErrorInfo;
    
    public GameObject alarmButton;
    public Text alarmButtonText;

    public GameObject startButton;
    public Text startButtonText;

    public string errorPlace;
    /// <summary>
    /// fcAlarmButton toggles this between 0 and 1; 1 means the alarm audio is muted.
    /// </summary>
    public int alarmOff;
    public AudioSource alarmAudioSource;

    public GameObject onStart;
    public GameObject onDone;
    /// <summary>
    /// True from fcStartDecontamination until fcDecontaminationEnd finishes, so button presses
    /// during a run are ignored.
    /// </summary>
    public bool decontaminationInProgress;

    //SAVE GAME

    public Transform saveRoot;
    public string idX;
    public string idY;

    void Awake()
    {
        // The local x and y, in general number format, become part of the PlayerPrefs key, so
        // terminals at different positions in a scene keep separate saves. For x = 3 and y = -2
        // the strings are "3" and "-2".
        idX = saveRoot.localPosition.x.ToString("");
        idY = saveRoot.localPosition.y.ToString("");
    }

    void Start()
    {

        fcLoadTexts();
        fcDefaultState();
    }

    public void fcLoadTexts()
    {
        screenHeadLineText.text = ltLoad.ltl.fcGT("ui_dekon");
        systemErrorInfo.text = "";

    }

    public void fcSetErrorPlaceCO2(string _errorPlace)
    {
        // Stores the text ltLoad.ltl.fcGT returns for the given key, then arms the screen.
        errorPlace = ltLoad.ltl.fcGT(_errorPlace);
        fcSetError();
    }

    private void fcDefaultState()
    {
        screenSlider.gameObject.SetActive(false);
        systemErrorInfo.text = "";
        warningInfoText.text = ltLoad.ltl.fcGT("ui_decon_ok");
        decontaminationInProgress = false;
        startButton.SetActive(false);
    }

    /// <summary>
    /// Waits 8.1 seconds, then runs fcClearOffError.
    /// </summary>
    IEnumerator someDelay()
    {
        yield return new WaitForSeconds(8.1f);

        StartCoroutine(fcClearOffError());
    }

	void Update ()
    {
  
    }

    public void fcSetError()
    {
        // Once the terminal is done, it ignores further errors and the start button stays hidden.
        if (isDone == 1)
            return;

        startButton.SetActive(true);
        startButtonText.text = ltLoad.ltl.fcGT("ui_start_cleaning");

        warningText.color = Color.white;
        warningText.text = "";
        systemErrorInfo.text = "";
        warningInfoText.text = ltLoad.ltl.fcGT("ui_ready_for_decon");

    }

    /// <summary>
    /// Sets isDone and the shutdown view. All of it runs before the single yield, so the change is
    /// visible in the frame StartCoroutine is called.
    /// </summary>
    public IEnumerator fcClearOffError()
    {
        isDone = 1;
        alarmButton.SetActive(false);
        screenSlider.gameObject.SetActive(false);

        warningText.text = ltLoad.ltl.fcGT("ui_emergency_shutdown");
        warningInfoText.text = "";
        alarmAudioSource.Stop();
        systemErrorInfo.text = "";

        yield return null;
    }

    IEnumerator screenSliderIncrease()
    {
        // Each running copy adds 0.02 per second. The loop ends on the first frame that begins
        // with the value at 1 or above.
        while (co2SliderValue < 1)
        {
            co2SliderValue += Time.deltaTime * 0.02f;
            screenSlider.value = co2SliderValue;

            if (co2SliderValue == 1)
                break;

            yield return null;
        }
    }

    /// <summary>
    /// Lowers the value by 0.05 per second. The clearing step runs only when the value drops
    /// strictly below co2MinValue, in that same frame.
    /// </summary>
    IEnumerator decreseCo2Level()
    {
        while (co2SliderValue > co2MinValue)
        {
            co2SliderValue -= Time.deltaTime * 0.05f;
            screenSlider.value = co2SliderValue;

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

    public void fcStartDecontamination()
    {
        if (decontaminationInProgress == true)
            return;

        startButton.SetActive(false);
        decontaminationInProgress = true;
        screenSlider.gameObject.SetActive(true);
        // Each run starts from an empty bar.
        co2SliderValue = 0;
        StartCoroutine(fcDecontamination());

    }

    private IEnumerator fcDecontamination()
    {
        if (onStart != null)
            onStart.SendMessage("fcExucuteFunctions",SendMessageOptions.RequireReceiver);

        warningInfoText.text = "";
        systemErrorInfo.text = ltLoad.ltl.fcGT("ui_wait_cleaning");
        // This first fill is not awaited and keeps running alongside the second one started after
        // the 1 s wait. From then on both add 0.02 per second: about 0.02 in the first second,
        // then 0.04 per second for the remaining 0.98, roughly 25.5 s in all.
        StartCoroutine(screenSliderIncrease());
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(screenSliderIncrease());
        // Started, not awaited, so the slider is hidden at once and the final state follows 0.1 s
        // later.
        StartCoroutine(fcDecontaminationEnd());
        screenSlider.gameObject.SetActive(false);
    }

    private IEnumerator fcDecontaminationEnd()
    {
        yield return new WaitForSeconds(0.1f);

        systemErrorInfo.text = "";

        // Set before onDone is messaged, so receivers already see the terminal as done.
        isDone = 1;

        if (onDone != null)
            onDone.SendMessage("fcExucuteFunctions", SendMessageOptions.RequireReceiver);

        warningInfoText.text = ltLoad.ltl.fcGT("ui_decon_ok");

        // Cleared last, so a new run cannot start until the end step has finished.
        decontaminationInProgress = false;
    }



    private void fcSaveGame(string _point)
    {
        // The key joins scene name, idX, idY, _point and "isDone". fcLoadGame must use the same
        // _point to read the value back.
        PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + _point + "isDone", isDone);
    }

    private void fcLoadGame(string _point)
    {
        // Without a stored key the value falls back to 0, which leaves the terminal not done.
        isDone = PlayerPrefs.GetInt(Application.loadedLevelName + idX + idY + _point + "isDone", 0);
    }


}
