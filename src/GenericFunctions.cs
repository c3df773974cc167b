using UnityEngine;

public static class GenericFunctions {

	/// <summary>
	/// The highest of t and its parents that has a T, e.g. the Rigidbody root of a hit collider;
	/// null when none has one.
	/// </summary>
	public static Transform getTopParent<T>(Transform t) where T : Component {
		Transform top = null;
		while(t != null) {
			if(t.GetComponent<T>() != null)
				top = t;
			t = t.parent;
		}
		return top;
	}
}
