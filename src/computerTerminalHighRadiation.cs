/*
 * Shows a radiation warning screen that switches between a red warning and a normal state. Start
 * loads the heading and the high-radiation message, then turns the warning line red. fcSetError
 * brings that view back. fcClearOffError waits 0.1 s, then shows the normal text in white with the
 * radiation_ok message. isDone is only exchanged with PlayerPrefs here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class computerTerminalHighRadiation : MonoBehaviour {

    public int isDone;
    public int computerState;
    public Text warningText;
    public Text warningInfoText;
    public Text screenHeadLineText;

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

        fcLoadTexts();
        fcDefaultState();
    }

    private void fcDefaultState()
    {
        warningText.text = ltLoad.ltl.fcGT("ui_warning");
        warningText.color = Color.red;
    }

    private IEnumerator someDelay()
    {
        yield return new WaitForSeconds(8.1f);
    }

    void Update ()
    {
  
    }

    public void fcLoadTexts()
    {

        screenHeadLineText.text = ltLoad.ltl.fcGT("ui_diag");
        warningInfoText.text = ltLoad.ltl.fcGT("ui_high_radiation");


    }

    public void fcSetError()
    {
        // fcDefaultState only rewrites the warning line, so the message line is set again here.
        fcDefaultState();
       
        warningInfoText.text = ltLoad.ltl.fcGT("ui_high_radiation");

    }

    public IEnumerator fcClearOffError()
    {
        // Nothing changes on screen until 0.1 s have passed.
        yield return new WaitForSeconds(0.1f);
        warningText.text = ltLoad.ltl.fcGT("ui_syswor");
        warningText.color = Color.white;
        warningInfoText.text = ltLoad.ltl.fcGT("ui_radiation_ok");
        
    }

    private void fcSaveGame(string _point)
    {
        PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + _point + "isDone", isDone);
    }

    private void fcLoadGame(string _point)
    {
        // Returns 0 when nothing was saved under this scene, position and _point.
        isDone = PlayerPrefs.GetInt(Application.loadedLevelName + idX + idY + _point + "isDone", 0);
    }

}
