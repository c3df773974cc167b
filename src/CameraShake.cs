using UnityEngine;

/// <summary>
/// Shakes the camera it sits on. The impulse is the shake strength in degrees of random tilt; it
/// fades to zero by fadeSpeed per second unless it is set again.
/// </summary>
public class CameraShake : MonoBehaviour {

	private static float impulseValue;
	private float fadeSpeed = 2.0f;
	private Quaternion shakenRotation = Quaternion.identity;
	private Quaternion unshakenRotation = Quaternion.identity;

	public static void setCameraShakeImpulseValue (float value) {
		impulseValue = value;
	}

	void LateUpdate () {
		// take back last frame's tilt, unless something else has turned the camera since
		if(transform.localRotation == shakenRotation)
			transform.localRotation = unshakenRotation;

		unshakenRotation = transform.localRotation;
		shakenRotation = unshakenRotation * Quaternion.Euler(Random.insideUnitSphere * impulseValue);
		transform.localRotation = shakenRotation;

		impulseValue = Mathf.MoveTowards(impulseValue, 0, fadeSpeed * Time.deltaTime);
	}
}
