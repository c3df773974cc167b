/*
 * Shows a fixed diagnostic screen. Start writes the heading and a system-damage message, then sets
 * the warning line to red warning text. fcSetError does nothing. isDone changes only in
 * fcLoadGame, which reads it from PlayerPrefs under a key built from scene name, position and a
 * point name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class computerTerminalDiagnostikWindowWarningText : MonoBehaviour
{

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
        // The position values become part of the save key, so terminals at different local
        // positions store separate values.
        idX = saveRoot.localPosition.x.ToString("");
        idY = saveRoot.localPosition.y.ToString("");
    }

    void Start()
    {

        // Texts are loaded before the default state sets the red warning line.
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

    void Update()
    {

    }

    public void fcLoadTexts()
    {

        screenHeadLineText.text = ltLoad.ltl.fcGT("ui_diag");
        warningInfoText.text = ltLoad.ltl.fcGT("ui_error_system_damage_protocols");


    }

    public void fcSetError()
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
