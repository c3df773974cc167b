using System;
using UnityEngine;

/// <summary>
/// Turns the body around Y with "Mouse X" and tilts the camera around X with "Mouse Y"; the tilt
/// stays between MinimumX and MaximumX degrees (positive looks down).
/// </summary>
[Serializable]
public class MouseLook {
	public float sensitivity = 2f;
	public float MinimumX = -90F;
	public float MaximumX = 90F;

	private float yaw = 0;
	private float pitch = 0;

	/// <summary>
	/// Takes over the current body and camera angles, so the view does not jump.
	/// </summary>
	public void Init (Transform character, Transform camera) {
		yaw = character.localEulerAngles.y;
		pitch = camera.localEulerAngles.x;
		if (pitch > 180) {
			pitch -= 360;
		}
	}

	public void LookRotation (Transform character, Transform camera) {
		yaw += PlayerInputs.getAxis("Mouse X") * sensitivity;
		pitch -= PlayerInputs.getAxis("Mouse Y") * sensitivity;
		pitch = Mathf.Clamp(pitch, MinimumX, MaximumX);

		character.localRotation = Quaternion.Euler(0f, yaw, 0f);
		camera.localRotation = Quaternion.Euler(pitch, 0f, 0f);
	}
}
