using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Base of the tests: a fresh scene, fresh PlayerPrefs and a seeded Random for each test.
public abstract class EngineTest : IDisposable {
	protected EngineTest() {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(1);
	}

	public void Dispose() {
		Engine.Reset();
	}

	/// Adds a component on a new object, inactive so that the test sets the inspector fields before Awake; call Activate after.
	protected static T Add<T>(string name, Transform parent = null) where T : Component {
		var go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	protected static void Activate(params Component[] components) {
		foreach (Component c in components) c.gameObject.SetActive(true);
	}
}
