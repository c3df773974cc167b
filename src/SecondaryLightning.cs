using UnityEngine;

/// <summary>
/// Smaller bolts that strike together with the main bolt of a LightningManager, each from the
/// spawn point to its own end point.
/// </summary>
public class SecondaryLightning : MonoBehaviour {

	public int lightningCount = 2;
	public LightningType l_type = LightningType.Medium;
	private LightningSv2[] lightnings = new LightningSv2[0];

	// creates the bolts at the spawn point; they stay inactive until they strike
	public void initiateValues (ElectricPrefabs ePrefabs, Transform spawnPoint) {
		Transform[] prefabs;
		if(l_type == LightningType.Direction)
			prefabs = ePrefabs.getRandomDirectionPrefabs(lightningCount);
		else
			prefabs = ePrefabs.getRandomMediumPrefabs(lightningCount);

		lightnings = new LightningSv2[prefabs.Length];
		for(int i = 0; i < prefabs.Length; i++) {
			lightnings[i] = Instantiate(prefabs[i].GetComponent<LightningSv2>(), spawnPoint.position, Quaternion.identity) as LightningSv2;
			lightnings[i].gameObject.SetActive(false);
			lightnings[i].transform.parent = spawnPoint;
		}
	}

	/// <summary>
	/// The bolts branch off the main one, so they strike only when the main bolt was created.
	/// </summary>
	public void creatOtherLightning (bool createdMainLightning) {
		if(!createdMainLightning)
			return;

		for(int i = 0; i < lightnings.Length; i++)
			lightnings[i].StartLightning();
	}
}
