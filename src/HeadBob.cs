using System;
using UnityEngine;

/// <summary>
/// Bobs the camera while the player walks. The cycle runs from 0 to 2 over one step, so a step
/// falls where it wraps; PlayerSounds plays the footstep there.
/// </summary>
public class HeadBob : MonoBehaviour {

	[Serializable]
	public class MotionBob {
		public float strideLength = 2.0f;
		public float verticalBobRange = 0.05f;
		private float cyclePositionY = 0;

		/// <summary>
		/// Moves the cycle on by the distance walked; one strideLength is one whole cycle.
		/// </summary>
		public void advance (float _distance) {
			cyclePositionY += (_distance / strideLength) * 2.0f;
			while (cyclePositionY >= 2.0f) {
				cyclePositionY -= 2.0f;
			}
		}

		public float getCyclePositionY () {
			return cyclePositionY;
		}

		public float getOffsetY () {
			return Mathf.Sin(cyclePositionY * Mathf.PI) * verticalBobRange;
		}
	}

	public RigidbodyFirstPersonController controller;
	public MotionBob motionBob = new MotionBob();
	public bool headFreez = false;

	private Vector3 originalLocalPosition;

	void Start () {
		originalLocalPosition = transform.localPosition;
	}

	void Update () {
		// Frozen while a cutscene or a seat owns the camera.
		if (headFreez)
			return;

		if (controller.Grounded) {
			Vector3 velocity = controller.Velocity;
			velocity.y = 0;
			motionBob.advance(velocity.magnitude * Time.deltaTime);
		}

		transform.localPosition = originalLocalPosition + Vector3.up * motionBob.getOffsetY();
	}

	public void fcFreezPlayer (bool _freez) {
		headFreez = _freez;
	}
}
