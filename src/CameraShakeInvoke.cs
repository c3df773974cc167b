/*
 * Restarts the shared camera shake at this object's impulseValue strength, in degrees.
 */
using UnityEngine;

public class CameraShakeInvoke : MonoBehaviour {

	public float impulseValue = 1.0f;

	public void invokeCameraShake () {
		CameraShake.setCameraShakeImpulseValue(impulseValue);
	}
}
