using UnityEngine;

/// <summary>
/// The prefabs the lightning effects are built from.
/// </summary>
public class ElectricPrefabs : MonoBehaviour {

	public Transform lightningAudioNormal;
	public Transform electricBurst, electricBurstSmall;
	public Transform LightningLightMaxIntensity;
	// lightning bolts (with LightningSv2) of each kind
	public Transform[] directionPrefabs = new Transform[0];
	public Transform[] mediumPrefabs = new Transform[0];

	public Transform[] getRandomDirectionPrefabs (int count) {
		return getRandomPrefabs(directionPrefabs, count);
	}

	public Transform[] getRandomMediumPrefabs (int count) {
		return getRandomPrefabs(mediumPrefabs, count);
	}

	// count picks, each one at random, so a prefab can come more than once
	Transform[] getRandomPrefabs (Transform[] prefabs, int count) {
		Transform[] picked = new Transform[count];
		for(int i = 0; i < count; i++)
			picked[i] = prefabs[Random.Range(0, prefabs.Length)];
		return picked;
	}
}
