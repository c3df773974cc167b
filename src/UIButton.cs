using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A menu or touch button. m_Id is the touch index pressing it (-1 for none), kept in step by
/// TouchChecker; the fc messages come from mainUIcontroll.
/// </summary>
public class UIButton : MonoBehaviour {
	public int m_Id = -1;

	public Button button;
	public Color normalColor = Color.white;
	public Color highColor = Color.yellow;

	public void fcButtonHigh () {
		button.image.color = highColor;
	}

	public void fcDeselectButton () {
		button.image.color = normalColor;
	}

	/// <summary>
	/// Makes _button the selected UI object and shows it highlighted.
	/// </summary>
	public void fcSetSelectedButton (GameObject _button) {
		EventSystem.current.SetSelectedGameObject(_button);
		_button.SendMessage("fcButtonHigh");
	}

	public void fcButtonInteractive (bool _interactive) {
		button.interactable = _interactive;
	}
}
