/*
 * Drives a pressure warning screen whose slider refills when the error is cleared. Unless isDone
 * is 1, fcSetError shows a red warning and an empty slider with a red fill. fcClearOffError then
 * raises the slider to 1 through decreseCo2Level, sets isDone to 1 and restores the normal view.
 * The fill colour seen at Start is kept in originalSliderColor and put back once the value passes
 * pressureMinValue.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Collections.Generic;

public class computerTerminalPressureLevel : MonoBehaviour
{

    public int isDone;
    public int computerState;
    public Text screenHeadLineText;
    public Text warningText;
    public Text warningInfoText;
    public Text systemErrorInfo;

    public GameObject corridorPanel;

    public Image fillSlider;
    public Color originalSliderColor;
    public Slider pressureSLider;
    public float pressureMinValue = 0.025f;
    public float pressureSliderValue;

    public AudioSource alarmAudioSource;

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
        // Read before anything turns the fill red, so originalSliderColor keeps the fill colour at
        // Start.
        originalSliderColor = fillSlider.color;
        fcLoadTexts();
        fcDefaultState();
    }

    private void fcDefaultState()
    {
        warningInfoText.text = "";

        warningText.text = ltLoad.ltl.fcGT("ui_syswor");
        warningText.color = Color.white;

        pressureSLider.gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits 8.1 s, then starts the clearing sequence.
    /// </summary>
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

    }

    public void fcSetErrorPlaceCO2(string _errorPlace)
    {
        // The argument is not used; this only arms the error.
        fcSetError();
    }

    public void fcSetError()
    {

        if (isDone == 1)
            return;

        warningText.color = Color.red;
        warningText.text = ltLoad.ltl.fcGT("ui_warning");

        warningInfoText.text = ltLoad.ltl.fcGT("ui_error_pressure_warning");

        pressureSLider.gameObject.SetActive(true);
        pressureSLider.value = 0;
        fillSlider.color = Color.red;
    }

    public IEnumerator fcClearOffError()
    {
        warningInfoText.text = ltLoad.ltl.fcGT("ui_error_pressure_restore");

        // Continues from the slider's current value, which fcSetError set to 0.
        pressureSliderValue = pressureSLider.value;
        yield return StartCoroutine(decreseCo2Level());

        // Runs only after the slider has reached 1.
        isDone = 1;
        warningInfoText.text = "";

        warningText.text = ltLoad.ltl.fcGT("ui_syswor");
        warningText.color = Color.white;

        pressureSLider.gameObject.SetActive(false);
    }

    IEnumerator decreseCo2Level()
    {
        while (pressureSliderValue < 1)
        {
            // Adds 0.06 per second, so a fill from 0 to 1 takes about 16.7 s. With
            // pressureMinValue at 0.025, the red fill gives way to originalSliderColor after about
            // 0.4 s.
            pressureSliderValue += Time.deltaTime * 0.06f;
            pressureSLider.value = pressureSliderValue;

            if (pressureSliderValue > pressureMinValue)
            {
                fillSlider.color = originalSliderColor;
            }


            yield return null;
        }
    }

    public void fcAlarmButton()
    {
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
