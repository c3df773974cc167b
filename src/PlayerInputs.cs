using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Input as the player controller reads it. A virtual axis added by a touch pad stands in for the
/// engine axis of the same name; any other name goes to the engine's Input.
/// </summary>
public static class PlayerInputs {

	public class AxisClass {
		public string name;
		private float value = 0;

		public AxisClass (string _name) {
			name = _name;
		}

		public void setValue (float _value) {
			value = _value;
		}

		public float getValue () {
			return value;
		}
	}

	private static List<AxisClass> axes = new List<AxisClass>();

	public static void addAxis (AxisClass _axis) {
		axes.Add(_axis);
	}

	/// <summary>
	/// Forgets every virtual axis; TouchChecker calls it when the touch controls go away.
	/// </summary>
	public static void deleteArrays () {
		axes.Clear();
	}

	public static float getAxis (string _name) {
		for (int i = 0; i < axes.Count; i++) {
			if (axes[i].name == _name) {
				return axes[i].getValue();
			}
		}
		return Input.GetAxis(_name);
	}

	public static bool getButtonDown (string _name) {
		return Input.GetButtonDown(_name);
	}
}
