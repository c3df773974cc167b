/*
 * Handles a click on one rack socket, toggling its connector in or out. A rack holds one cable,
 * with end A in an In socket and end B in an Out socket. Plugging the first end takes the cable
 * from the inventory, plugging the second end links both sockets, and pulling the last end returns
 * the cable. Linking or unlinking recolors both diodes and messages the configured targets after a
 * short delay.
 */
using UnityEngine;
using System.Collections;

public class SocketCable : MonoBehaviour {
	public bool isUsed;
	public bool lockOnPlug;
	public bool lockOnDone;
	public bool lockOnPick;
	private bool isLocked;
	public SocketType plugType;
	public RackScript rack;
	private int socketID;
	private int rackID;
	public Transform pointForCable;
	public Transform BothSideEnterT;
	public Transform BothSideExitT;
	public SetObjectActive buttonActivator;
	public PlayAudio soundPlugIn;
	public Renderer diodRenderer;
	public Material dGreen;
	public Material dWhite;
	public Material dRed;
	public Transform dBlack;

	private string idX;
	private string idY;
	private string idZ;

	void Awake () {
		idX = transform.localPosition.x.ToString("");
		idY = transform.localPosition.y.ToString("");
		idZ = transform.localPosition.z.ToString("");
	}

	public void setRack (RackScript rackS, int rackID, int socketID) {
		rack = rackS;
		this.rackID = rackID;
		this.socketID = socketID;
	}

	public void plugUnplug () {
		if (isUsed) { //  ---------------------------------------------------  I AM USED - UNPLUG  -----------------------------------------------------------
			// The opposite type: In maps to Out, and anything else maps to In.
			SocketType switchType = SocketType.In;
			if (switchType == plugType) {
				switchType = SocketType.Out;
			}
			SocketCable secondSocket = rack.checkIsActive (switchType);
			// This was the only plugged end, so the cable must go back to the inventory first. If
			// that is refused, nothing changes, isUsed included.
			if (!secondSocket) {
				if (!rack.putCableToInventory ()) {
					return;
				}
				rack.unplugConnectorFromSocket (pointForCable, plugType);
				rack.cable = null;
			} else {
				rack.unplugConnectorFromSocket (pointForCable, plugType);
				OnBothSideExit ();
				secondSocket.OnBothSideExit ();
			}
			if (lockOnPlug) {
				setButtonEnabled(true);
			}
			// Checked after lockOnPlug, so lockOnPick wins when both are set.
			if (lockOnPick){
				setButtonEnabled(false);
			}
		} else { //  ---------------------------------------------------  I AM NOT USED - PLUG  -----------------------------------------------------------
			// Only one socket of each type per rack can hold a connector, so a click on a second
			// one is ignored.
			SocketCable alreadyHandled = rack.checkIsActive (plugType);
			if (alreadyHandled) {
				return;
			}
			SocketType switchType = SocketType.In;
			if (switchType == plugType) {
				switchType = SocketType.Out;
			}
			SocketCable secondSocket = rack.checkIsActive (switchType);
			if (!secondSocket) {
				// For the first end, getCableFromInventory also plugs the connector. Without a
				// patch cable in hand, the click does nothing.
				if (!rack.getCableFromInventory (pointForCable, plugType, socketID)) {
					return;
				}
			} else {
				rack.putConnectorToSocket (pointForCable, plugType, socketID);
				OnBothSideEnter();
				secondSocket.OnBothSideEnter();
				// Every button on the rack is disabled only when both sockets request it.
				if(lockOnDone && secondSocket.lockOnDone) {
					rack.allButtonsSetEnabled(false);
				}
			}
			if (lockOnPlug && !isLocked) {
				setButtonEnabled(false);
			}

			soundPlugIn.enableAudio();
		}
		// Reached only when the action went through, because each early return leaves isUsed
		// unchanged.
		isUsed = !isUsed;
	}

	public void setDiodColor (bool isPlugged) {
		if (isPlugged) {
			diodRenderer.material = dGreen;
		} else {
			if (plugType == SocketType.In) {
				diodRenderer.material = dWhite;
			} else if (plugType == SocketType.Out) {
				diodRenderer.material = dRed;
			}
		}
	}
	
	public void OnBothSideEnter () {
		setDiodColor (true);
		if (BothSideEnterT) {
			StartCoroutine (OnEnterMessage());
		}
	}

	/// <summary>
	/// Two end-of-frame waits delay the message. DontRequireReceiver avoids an error when the
	/// target has no handler.
	/// </summary>
	IEnumerator OnEnterMessage () {
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		BothSideEnterT.SendMessage("fcExucuteFunctions", SendMessageOptions.DontRequireReceiver);
	}

	public void OnBothSideExit () {
		setDiodColor (false);
		if (BothSideExitT) {
			StartCoroutine (OnExitMessage());
		}
	}

	IEnumerator OnExitMessage () {
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		BothSideExitT.SendMessage("fcExucuteFunctions", SendMessageOptions.DontRequireReceiver);
	}

	public void setButtonEnabled (bool newStatus) {
		isLocked = !newStatus;
		buttonActivator.setObjectActive (newStatus);
	}

	public void fcSaveGame (string _point) {
		PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + idZ + _point + "isUsed", MathfX.boolToInt(isUsed));
		PlayerPrefs.SetInt(Application.loadedLevelName + idX + idY + idZ + _point + "isLocked", MathfX.boolToInt(isLocked));
	}

	/// <summary>
	/// Replays enter or exit for this socket alone, which restores the diode and resends the
	/// message, then reapplies the lock.
	/// </summary>
	private void fcLoadGame (string _point) {
		isUsed = MathfX.intToBool(PlayerPrefs.GetInt(Application.loadedLevelName + idX + idY + idZ + _point + "isUsed", MathfX.boolToInt(isUsed)));
		isLocked = MathfX.intToBool(PlayerPrefs.GetInt(Application.loadedLevelName + idX + idY + idZ + _point + "isLocked", MathfX.boolToInt(isLocked)));
		if (isUsed) {
			OnBothSideEnter();
		} else {
			OnBothSideExit();
		}
		setButtonEnabled(!isLocked);
	}
}
