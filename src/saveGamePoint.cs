using UnityEngine;
using System.Collections;

/// <summary>
/// A save point. The player walking in saves once: every script under the root stores its state
/// under this pointIndex. When the game is continued from this point, Start has them load it.
/// </summary>
public class saveGamePoint : MonoBehaviour {
	public int pointIndex;
	public int gameSaved = 0;

	/// <summary>
	/// Loads a frame late, once every script's Start has set up its start state (texts, health
	/// ceiling), so that Start does not overwrite what was loaded.
	/// </summary>
	IEnumerator Start () {
		yield return null;
		if (PlayerPrefs.GetInt("continuePlayData", 0) == 1
			&& PlayerPrefs.GetInt("loadSavedGameLevelIndexData", 0) == Application.loadedLevel
			&& PlayerPrefs.GetInt("loadSavedGamePointData", 0) == pointIndex) {
			transform.root.BroadcastMessage("fcLoadGame", pointIndex.ToString(), SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.CompareTag("Player") && gameSaved == 0) {
			gameSaved = 1;
			transform.root.BroadcastMessage("fcSaveGame", pointIndex.ToString(), SendMessageOptions.DontRequireReceiver);

			PlayerPrefs.SetInt("loadSavedGamePointData", pointIndex);
			PlayerPrefs.SetInt("loadSavedGameLevelIndexData", Application.loadedLevel);

			GameObject.FindGameObjectWithTag("mainControll").SendMessage("fcShowGameWasSavedText");
		}
	}
}
