using UnityEngine;

/// <summary>
/// True while the intro texts are on screen; IntroFadeout clears it when its fade ends.
/// </summary>
public class IntroText : MonoBehaviour {
	public bool isActive = true;
}
