/*
 * Shows an energy warning screen that switches between a red warning and a normal state. Start
 * loads the heading and the warning message, then turns the warning line red. fcSetError restores
 * that warning view. The fcClearOffError coroutine waits 0.1 s, then shows the normal text in
 * white and clears the message. isDone is only read from or written to PlayerPrefs here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class computerTerminalEnergyStatus : MonoBehaviour {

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
        warningInfoText.text = ltLoad.ltl.fcGT("ui_error_energy_warning");


    }

    public void fcSetError()
    {
        // Resets the red warning line first, then rewrites the message that fcClearOffError
        // clears.
        fcDefaultState();
       
        warningInfoText.text = ltLoad.ltl.fcGT("ui_error_energy_warning");

    }

    public IEnumerator fcClearOffError()
    {
        // The cleared state appears only after this 0.1 s wait.
        yield return new WaitForSeconds(0.1f);
        warningText.text = ltLoad.ltl.fcGT("ui_syswor");
        warningText.color = Color.white;
        warningInfoText.text = "";
        
    }

    private void fcSaveGame(string _point)
    {
        // The key joins scene name, idX, idY, _point and then "isDone".
        PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + _point + "isDone", isDone);
    }

    private void fcLoadGame(string _point)
    {
        isDone = PlayerPrefs.GetInt(Application.loadedLevelName + idX + idY + _point + "isDone", 0);
    }

}
