/*
 * Fades the "_TintColor" alpha of each listed renderer to zero over coolingTime once it is
 * triggered. It then hides those renderers and passes the trigger on to tOnCoolingDone. Start
 * caches the starting colors, fcExucuteFunctions records the start time, and Update evaluates
 * coolingCurve each frame until it reaches 1.
 */
using UnityEngine;

public class CoolingDown : MonoBehaviour {
	Color[] matOriColor = new Color[0];
	public Renderer[] laserCutRenderer = new Renderer[0];
	public float coolingTime = 5.0f;
	/// <summary>
	/// -1 means no fade is running, and Update does nothing while it holds this value.
	/// </summary>
	float startCoolingTime = -1f;
	public AnimationCurve coolingCurve;
	public Transform[] tOnCoolingDone = new Transform[0];
	
	void Start(){
		matOriColor = new Color[laserCutRenderer.Length];
		for (int i=0; i < laserCutRenderer.Length; i++){
			matOriColor[i] = laserCutRenderer[i].material.GetColor("_TintColor");
		}
		startCoolingTime = -1f;
	}
	
    void Update () {
        if (startCoolingTime != -1f){
			// Elapsed time is divided by coolingTime, so 2.5 s into a 5 s cool-down evaluates the
			// curve at 0.5; the clamp keeps the lerp between the cached color and its transparent
			// copy.
			float lerpColor = Mathf.Clamp(coolingCurve.Evaluate((Time.time - startCoolingTime)/coolingTime), 0, 1);
			for (int i=0; i < matOriColor.Length; i++){
				Color tempColor = Color.Lerp(matOriColor[i], new Color(matOriColor[i].r, matOriColor[i].g, matOriColor[i].b, 0), lerpColor);
				laserCutRenderer[i].material.SetColor("_TintColor", tempColor);
			}
			// The fade ends only when the clamped curve output equals 1, so coolingCurve must end
			// at or above 1.
			if (lerpColor == 1){
				OnCoolingDone();
			}
		}
    }
	
	public void fcExucuteFunctions(){
		startCooling();
	}
	
    void startCooling(){
		startCoolingTime = Time.time;
	}
	
	void OnCoolingDone(){
		// Resetting to -1 first stops Update from calling this again on the next frame.
		startCoolingTime = -1f;
		for (int i=0; i < laserCutRenderer.Length; i++){
			laserCutRenderer[i].enabled = false;
		}
		for(int i=0; i<tOnCoolingDone.Length; i++){ // run every function on cooling done
			tOnCoolingDone[i].SendMessage("fcExucuteFunctions", SendMessageOptions.DontRequireReceiver);
		}
	}
}
