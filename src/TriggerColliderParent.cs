using UnityEngine;

/// <summary>
/// Collects what its TriggerColliderChild triggers report: a body is added when it enters one of
/// them and removed when it leaves.
/// </summary>
public class TriggerColliderParent : TriggedObjects {

	void Awake () {
		TriggerColliderChild[] children = GetComponentsInChildren<TriggerColliderChild>();
		for(int i = 0; i < children.Length; i++) {
			children[i].setTriggedObjects(this);
			children[i].ChildTriggerEnter += OnChildTriggerEnter;
			children[i].ChildTriggerExit += OnChildTriggerExit;
		}
	}

	void OnChildTriggerEnter(Transform other) {
		triggerObjects = DynamicArray.AddItemToArray(triggerObjects, other);
	}

	void OnChildTriggerExit(Transform other) {
		for(int i = 0; i < triggerObjects.Length; i++) {
			if(triggerObjects[i] == other) {
				triggerObjects = DynamicArray.RemoveItemInArray(triggerObjects, i);
				return;
			}
		}
	}
}
