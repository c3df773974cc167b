/*
 * Coordinates one patch cable per rack between the player's hand inventory and the rack's sockets.
 * SocketCable calls in here to find which sockets are in use, to take a cable from the inventory
 * when the first end is plugged, to move single connectors, and to hand the cable back when the
 * last end is pulled.
 */
using UnityEngine;

public class RackScript : MonoBehaviour {

	public PatchCableScript cable;
	public playerHandInventory inventory;
	public objectToPick item;
	public int rackID = -1;
	public SocketCable[] sockets = new SocketCable[0];

	public void setRackID (int rackID) {
		this.rackID = rackID;
		for (int s = 0; s < sockets.Length; s++) {
			sockets [s].setRack (this, rackID, s);
		}
	}

	/// <summary>
	/// Returns the first in-use socket of the given type, or null. Sockets use it to find the
	/// opposite end.
	/// </summary>
	public SocketCable checkIsActive (SocketType type) {
		for (int s = 0; s < sockets.Length; s++) {
			if (sockets [s].plugType == type && sockets[s].isUsed) {
				return sockets[s];
			}
		}
		return null;
	}

	public bool putCableToInventory () {
		// Refused while the inventory is switching objects. cable is not cleared here, and the
		// caller does that after unplugging.
		if (cable && !inventory.switchingInventoryObject) {
			item.canPick = 1;
			cable.setCableActive (false, transform);
			item.fcButtonObjectToInventoty();
			print("putObjectToInventory "+Time.time);
			item = null;
			return true;
		}
		return false;
	}

	public bool getCableFromInventory (Transform targetPlace, SocketType type, int socketID) {
		if (inventory.inventoryCount > 0 && inventory.inventoryObject) {
			item = (objectToPick)inventory.inventoryObject.GetComponent (typeof(objectToPick));
			if(item) {
				// Only an inventory object whose objectToPick has this idObjectName is taken.
				// Anything else clears item and fails.
				if (item.idObjectName == "object_patch_cable") {
					cable = (PatchCableScript)inventory.inventoryObject.GetComponent (typeof(PatchCableScript));
					inventory.fcPutAwayObjectFromInventory();
					cable.setCableActive (true, transform);
					item.transform.parent = transform;
					putConnectorToSocket (targetPlace, type, socketID);
					return true;
				} else {
					item = null;
					return false;
				}
			}
		}
		return false;
	}

	public void putConnectorToSocket (Transform targetPlace, SocketType type, int socketID) {
		// In sockets take end A and Out sockets take end B. The stored index is what
		// PatchCableScript saves and what setPoints resolves.
		if (type == SocketType.In) {
			cable.plugConnectorA (true, targetPlace);
			cable.desiredPointAID = socketID;
		} else {
			cable.plugConnectorB (true, targetPlace);
			cable.desiredPointBID = socketID;
		}
	}

	public void unplugConnectorFromSocket (Transform targetPlace, SocketType type) {
		if (type == SocketType.In) {
			cable.plugConnectorA(false, targetPlace);
			cable.desiredPointAID = -1;
		} else {
			cable.plugConnectorB (false, targetPlace);
			cable.desiredPointBID = -1;
		}
	}

	public void allButtonsSetEnabled (bool newStatus) {
		for (int s = 0; s < sockets.Length; s++) {
			sockets [s].setButtonEnabled (newStatus);
		}
	}
}
