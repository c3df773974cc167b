using UnityEngine;

/// <summary>
/// The object the player holds in hand (on the object tagged "playerInventory"). Its name is
/// shown in the HUD's inventory line while it is held.
/// </summary>
public class playerHandInventory : MonoBehaviour {
	public bool switchingInventoryObject = false;
	public int inventoryCount = 0;
	public GameObject inventoryObject;

	private mainUIcontroll mainControll;

	void Start () {
		mainControll = GameObject.FindGameObjectWithTag("mainControll").GetComponent<mainUIcontroll>();
	}

	/// <summary>
	/// Takes the object into the hand: it follows the hand and its body stops simulating.
	/// </summary>
	public void fcPutObjectToInventory (objectToPick _item) {
		inventoryObject = _item.gameObject;
		inventoryCount = 1;

		inventoryObject.transform.parent = transform;
		inventoryObject.transform.localPosition = Vector3.zero;
		inventoryObject.transform.localRotation = Quaternion.identity;
		Rigidbody rig = inventoryObject.GetComponent<Rigidbody>();
		if (rig) {
			rig.isKinematic = true;
		}

		mainControll.fcSetInventoryText(string.Empty, ltLoad.ltl.fcGT(_item.idObjectName), string.Empty);
	}

	/// <summary>
	/// Empties the hand; the caller decides where the object goes.
	/// </summary>
	public void fcPutAwayObjectFromInventory () {
		inventoryObject = null;
		inventoryCount = 0;
		hideInventoryGUI();
	}

	public void hideInventoryGUI () {
		mainControll.fcDeactiveInventoryGUI(1);
	}
}
