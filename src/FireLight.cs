using UnityEngine;

/// <summary>
/// A light that, while on, sits at a random local offset between minPosOffset and posOffset,
/// picked anew every frame.
/// </summary>
[RequireComponent(typeof(Light))]
public class FireLight : MonoBehaviour {

	public Vector3 posOffset = Vector3.zero;
	public Vector3 minPosOffset = Vector3.zero;
	private Light m_light;

	void Awake () {
		m_light = GetComponent<Light>();
	}

	void Update () {
		if(m_light.enabled)
			setRandomPosition();
	}

	public void enableLight () {
		m_light.enabled = true;
		setRandomPosition();
	}

	public void disableLight () {
		m_light.enabled = false;
	}

	public void setLightRange (float range) {
		m_light.range = range;
	}

	void setRandomPosition () {
		transform.localPosition = new Vector3(Random.Range(minPosOffset.x, posOffset.x), Random.Range(minPosOffset.y, posOffset.y), Random.Range(minPosOffset.z, posOffset.z));
	}
}
