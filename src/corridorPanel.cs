using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wall panel in the corridor; the terminals broadcast the place of their error to it.
/// </summary>
public class corridorPanel : MonoBehaviour {
	public Text panelText;

	public void fcSetPanelText (string _text) {
		panelText.text = _text;
	}
}
