/*
 * Plays a timed hyperspace transition. startHyperSpace runs a coroutine that stretches the
 * particle renderer's lengthScale along a curve, fades the static star layer near the end, fires
 * OnHyperSpaceEntered once, and then deactivates both renderers. hyperActivated records the jump
 * and goes through PlayerPrefs, and fcLoadGame replays the one-time emit when the jump was
 * recorded.
 */
using UnityEngine;
using System.Collections;

public class HyperSpaceGame : MonoBehaviour {
	
	public ParticleSystemRenderer renderer;
	public ParticleSystemRenderer rendererStarsStatic;
	
	public float startLength = -50.0f;
	public float endLength = -100.0f;
	public float animationTime = 3.0f;
	public AnimationCurve lengthByCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(1.0f, 1.0f));
	public float swapTime = 0.85f;
	public float currTime = 0.0f;
	
	public Transform OnHyperSpaceEnteredT;
	
	private string idX = string.Empty, idY = string.Empty;
	public int hyperActivated = 0;
	
	void Awake() {
		// The local x and y become part of the PlayerPrefs keys, so instances at different
		// positions in one level save separately.
		idX = transform.localPosition.x.ToString("");
		idY = transform.localPosition.y.ToString("");
	}
	
	void fcStart() {
		if(hyperActivated == 1)
			OnHyperSpaceEnteredT.SendMessage("emitOneTime");
	}
	
	public void startHyperSpace() {
		StartCoroutine(HyperSpaceEffect());
	}
	
	IEnumerator HyperSpaceEffect() {
		currTime = 0.0f;
		
		while(true) {
			float currTime01 = currTime / animationTime;
			
			renderer.lengthScale = Mathf.Lerp(startLength, endLength, lengthByCurve.Evaluate(currTime01));
			
			currTime += Time.deltaTime;
			
			yield return new WaitForSeconds(Time.deltaTime);
			
			// Fading starts 0.2 before swapTime. With the default 0.85 that is at 65 percent of
			// animationTime, and alpha then drops by 1/0.35, about 2.86 per second of deltaTime.
			if(currTime01 > swapTime-0.2f) {
				if(hyperActivated == 0) {
					hyperActivated = 1;
					OnHyperSpaceEntered();
				}
				
				Color matColor = rendererStarsStatic.material.GetColor("_TintColor");
				
				float decreaseA = 1.0f / (1.0f - (swapTime-0.2f)) * Time.deltaTime;
				float newAlpha = Mathf.Clamp(matColor.a - decreaseA, 0, 1);
				rendererStarsStatic.material.SetColor("_TintColor", new Color(matColor.r, matColor.g, matColor.b, newAlpha));
			}
			
			// currTime01 was read before currTime advanced, so with the defaults the loop ends on
			// the first pass after currTime reaches 2.97 seconds.
			if(currTime01 >= 0.99f) {
				rendererStarsStatic.gameObject.SetActive(false);
				renderer.gameObject.SetActive(false);
				
				break;
			}
		}
	}
	
	public void OnHyperSpaceEntered() {
		if(OnHyperSpaceEnteredT)
			OnHyperSpaceEnteredT.SendMessage("fcExucuteFunctions");
	}
	
	public void fcSaveGame(string _point) {
		PlayerPrefs.SetInt(Application.loadedLevelName+idX+idY+_point+"isHypAct", hyperActivated);
	}
	
	public void fcLoadGame(string _point) {
		hyperActivated = PlayerPrefs.GetInt(Application.loadedLevelName+idX+idY+_point+"isHypAct", hyperActivated);
		this.fcStart();
	}
}
