using UnityEngine;

/// <summary>
/// Holds the bodies that are inside a trigger.
/// </summary>
public class TriggedObjects : MonoBehaviour {

	public Transform[] triggerObjects = new Transform[0];

	public bool findTransform(Transform t) {
		for(int i = 0; i < triggerObjects.Length; i++) {
			if(triggerObjects[i] == t)
				return true;
		}
		return false;
	}
}
