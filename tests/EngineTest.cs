using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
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

	/// Stands for a scene object the game notifies: counts "fcExucuteFunctions" (logged "exec"), logs
	/// damageOn/damageOff and energyOn/energyOff, sums the damage it is dealt and keeps the button it is told to select.
	public class Receiver : MonoBehaviour {
		public int count;
		public float damage;
		public GameObject selected;
		public List<string> log = new List<string>();
		void fcExucuteFunctions() { count++; log.Add("exec"); }
		void fcStartPlayerDamageOnce(float d) { damage += d; }
		void damageOn() { log.Add("on"); }
		void damageOff() { log.Add("off"); }
		void energyOn() { log.Add("energy on"); }
		void energyOff() { log.Add("energy off"); }
		void fcSetFirstSelectedButton(GameObject button) { selected = button; }
	}

	protected static Receiver Rec() { return Child<Receiver>("receiver"); }

	protected static string T(string key) { return ltLoad.ltl.fcGT(key); }

	/// No exception inside a callback and no error logged.
	protected static void NoErrors() {
		Assert.Empty(Engine.errors);
		Assert.DoesNotContain(Debug.logged, l => l.StartsWith("Error"));
	}

	/// A new active object under parent (none: a root) at the local position.
	protected static Transform Child(string name, Transform parent = null, Vector3 at = default) {
		var t = new GameObject(name).transform;
		t.SetParent(parent, false);
		t.localPosition = at;
		return t;
	}

	/// The same with a component C on it (with C Transform, the object's own).
	protected static C Child<C>(string name, Transform parent = null, Vector3 at = default) where C : Component {
		Transform t = Child(name, parent, at);
		return t as C ?? t.gameObject.AddComponent<C>();
	}

	/// As the scene does: every empty reference field gets a child object with its component (audio with a clip),
	/// arrays start empty as Unity serializes them; the names in skip stay empty.
	protected static C Fill<C>(C c, params string[] skip) where C : Component {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			if (f.GetValue(c) != null || Array.IndexOf(skip, f.Name) >= 0) continue;
			object v = null;
			if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
			else if (t == typeof(GameObject)) v = Child(f.Name, c.transform).gameObject;
			else if (t == typeof(Transform)) v = Child(f.Name, c.transform);
			else if (typeof(Component).IsAssignableFrom(t)) v = Part(Child(f.Name, c.transform).gameObject, t);
			else if (t == typeof(AnimationCurve)) v = new AnimationCurve();
			else if (t == typeof(AudioMixer) || t == typeof(AudioMixerSnapshot)) v = Activator.CreateInstance(t);
			f.SetValue(c, v);
		}
		return c;
	}

	/// n objects under parent, as a terminal's pages or screens.
	protected static GameObject[] Pages(Transform parent, int n) {
		return Enumerable.Range(0, n).Select(i => Child("page " + i, parent).gameObject).ToArray();
	}

	/// "1" for each page shown, e.g. "0100" for page 1 alone.
	protected static string Shown(GameObject[] pages) { return string.Concat(pages.Select(p => p.activeSelf ? "1" : "0")); }

	/// A door keypad's two sides as its scene holds them: Num8, Num9 and the buttons with their texts on each side's canvas, eight screens a side.
	protected static void KeypadSides(computerCodeEnter k) {
		foreach (string side in new[] { "1", "2" }) {
			Transform canvas = Child("Canvas" + side, Child("UISide" + side, k.transform));
			foreach (string key in new[] { "Num8", "Num9" }) Child(key, canvas);
			foreach (string button in new[] { "Open", "Close", "Enter", "Delete" }) Child<Text>("Text", Child(button, canvas));
		}
		k.terminalsVersionSide1 = Pages(k.transform, 8);
		k.terminalsVersionSide2 = Pages(k.transform, 8);
	}

	static Component Part(GameObject go, Type t) {
		if (t == typeof(PlayAudio)) Part(go, typeof(AudioSource));
		Component c = go.AddComponent(t);
		if (c is AudioSource a) a.clip = new AudioClip { name = t.Name, length = 0.5f };
		return c;
	}

	static GameObject Btn(Transform parent, string name) {
		GameObject go = Child(name, parent).gameObject;
		go.AddComponent<Image>();
		go.AddComponent<UIButton>().button = go.AddComponent<Button>();
		return go;
	}

	/// The HUD (tagged mainControll, with its event system) as the scene holds it: menu buttons, black fade, every field filled.
	protected static mainUIcontroll Hud(Transform parent = null) {
		Activate(Add<EventSystem>("EventSystem", parent));
		var h = Add<mainUIcontroll>("HUD", parent);
		h.tag = "mainControll";
		h.buttonContinue = Btn(h.transform, "Continue");
		h.buttonMainMenu = Btn(h.transform, "MainMenu");
		h.YesButton = Btn(h.transform, "Yes");
		h.NoButton = Btn(h.transform, "No");
		h.blackColor = Color.black;
		Activate(Fill(h));
		return h;
	}
}
