using UnityEngine;

/// <summary>
/// An object the player can take into the hand. canPick is 1 while the player is within reach of
/// its pick trigger (pickObjectTrigger passes the contacts up to here).
/// </summary>
public class objectToPick : MonoBehaviour {
	public int canPick = 0;
	public string idObjectName;

	private playerHandInventory inventory;

	void Start () {
		inventory = GameObject.FindGameObjectWithTag("playerInventory").GetComponent<playerHandInventory>();
	}

	void fcTriggerEnter (Collider other) {
		if (other.CompareTag("Player")) {
			canPick = 1;
		}
	}

	void fcTriggerExit (Collider other) {
		if (other.CompareTag("Player")) {
			canPick = 0;
		}
	}

	public void fcButtonObjectToInventoty () {
		if (canPick == 1) {
			canPick = 0;
			inventory.fcPutObjectToInventory(this);
		}
	}
}
