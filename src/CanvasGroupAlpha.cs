/*
 * Fades a set of CanvasGroups and UI Images to transparent after a delay, then hides their
 * GameObjects and sends a message to another object. Awake records the starting alphas and colors
 * so that loadOriColors can restore them and stop a running fade. Once the delay has passed, the
 * fade sets cGroupsActive and imagesActive to 0. Those two flags are saved to and loaded from
 * PlayerPrefs, and a load reapplies them through fcAwake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasGroupAlpha : MonoBehaviour {

	public Transform onFadeOutEnd;
	public float startDelay = 2f;
	public float alphaSpeed = 1f;
	public CanvasGroup[] cGroups = new CanvasGroup[0];
	private float[] cGroupsOriAlpha = new float[0]; 
	public Image[] images = new Image[0];
	private Color[] imagesOriColor = new Color[0]; 
	private Coroutine coroutineStartFadeOut;
	/// <summary>
	/// -1 makes setCGroupsActive and setImagesActive change nothing, and 0 hides the targets.
	/// imagesActive follows the same rule.
	/// </summary>
	private int cGroupsActive = -1;
	private int imagesActive = -1;

	private string idX = "";
	private string idY = "";

	void Awake () {
		saveOriColors ();
	}

	void fcAwake () {
		setCGroupsActive(cGroupsActive);
		setImagesActive(imagesActive);
	}

	public void startFadeOut () {
		coroutineStartFadeOut = StartCoroutine (IEstartFadeOut());
	}

	/// <summary>
	/// Arrays are sized from cGroups and images at Awake, so entries added later are never
	/// restored.
	/// </summary>
	void saveOriColors () {
		cGroupsOriAlpha = new float[cGroups.Length];
		imagesOriColor = new Color[images.Length];
		for (int g = 0; g < cGroupsOriAlpha.Length; g++) {
			cGroupsOriAlpha [g] = cGroups [g].alpha;
		}
		for (int i = 0; i < imagesOriColor.Length; i++) {
			imagesOriColor [i] = images [i].color;
		}
	}

	public void loadOriColors () {
		for (int g = 0; g < cGroupsOriAlpha.Length; g++) {
			cGroups [g].alpha = cGroupsOriAlpha [g];
		}
		for (int i = 0; i < imagesOriColor.Length; i++) {
			images [i].color = imagesOriColor [i];
		}
		if (coroutineStartFadeOut != null) {
			StopCoroutine (coroutineStartFadeOut);
		}
	}

	/// <summary>
	/// Waits startDelay seconds, then each step lowers every alpha by Time.deltaTime * alphaSpeed,
	/// clamped to 0..1. With alphaSpeed 1, a fully opaque target reaches 0 after about one second
	/// of steps.
	/// </summary>
	IEnumerator IEstartFadeOut () {
		yield return new WaitForSeconds (startDelay);
		// The loop ends only in a pass where every group and image is at 0. With both arrays empty
		// this is 0, so the loop is skipped.
		int notZeroedQuantity = cGroups.Length + images.Length;
		int counter = 0;
		cGroupsActive = 0;
		imagesActive = 0;
		while (counter < notZeroedQuantity) {
			yield return new WaitForSeconds (Time.deltaTime);
			counter = 0;
			for (int g = 0; g < cGroups.Length; g++) {
				cGroups [g].alpha = Mathf.Clamp (cGroups [g].alpha - Time.deltaTime * alphaSpeed, 0f, 1f);
				if (cGroups [g].alpha <= 0f) {
					counter++;
				}
			}
			for (int i = 0; i < images.Length; i++) {
				images [i].color = new Color (images [i].color.r, images [i].color.g, images [i].color.b, Mathf.Clamp (images [i].color.a - Time.deltaTime * alphaSpeed, 0f, 1f));
				if (images [i].color.a <= 0f) {
					counter++;
				}
			}
		}
		// Both flags were set to 0 before the loop, so these calls deactivate every target before
		// onFadeOutEnd is messaged.
		setCGroupsActive(cGroupsActive);
		setImagesActive(imagesActive);
		if (onFadeOutEnd) {
			onFadeOutEnd.SendMessage ("fcExucuteFunctions", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void setCGroupsActive (int isActive) {
		if (isActive == -1)
			return;
		for (int i = 0; i < cGroups.Length; i++) {
			cGroups[i].gameObject.SetActive(MathfX.intToBool(isActive));
		}
	}

	private void setImagesActive (int isActive) {
		if (isActive == -1)
			return;
		for (int i = 0; i < images.Length; i++) {
			images[i].gameObject.SetActive(MathfX.intToBool(isActive));
		}
	}

	public void fcLoadGame (string _point) {
		// A missing key falls back to the current value, so an unsaved point leaves the flag as it
		// is.
		cGroupsActive = PlayerPrefs.GetInt (Application.loadedLevelName + idX + idY + _point + "cGroupsActive", cGroupsActive);
		imagesActive = PlayerPrefs.GetInt (Application.loadedLevelName + idX + idY + _point + "imagesActive", imagesActive);
		fcAwake();
	}   

	public void fcSaveGame (string _point) {
		PlayerPrefs.SetInt (Application.loadedLevelName + idX + idY + _point + "cGroupsActive", cGroupsActive);
		PlayerPrefs.SetInt (Application.loadedLevelName + idX + idY + _point + "imagesActive", imagesActive);
	}
	
}
