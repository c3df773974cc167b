/*
 * Sets the scene Text to the string ltLoad.ltl.fcGT returns for the key passed to fcSetWorldText.
 */
using UnityEngine;
using UnityEngine.UI;

public class worldSceneText : MonoBehaviour {
	public Text sceneText;

	// Use this for initialization
	void Start () {
	
	}

	void Update () {
	
	}

	private void fcSetWorldText( string _text ){
		sceneText.text = ltLoad.ltl.fcGT( _text );
	}
}
