// Stand-in for cInput: named inputs mapped to keys over the engine's Input, kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each named input has a primary and a secondary key (KeyCode names; "None" for no key). SetKey gives the
/// defaults; a binding the player changed is saved in PlayerPrefs and wins over the default. The component
/// instance is the hidden driver that waits for the next key press during ChangeKey.
/// </summary>
public class cInput : MonoBehaviour
{
	class Binding
	{
		public string name;
		public KeyCode[] keys = new KeyCode[2];
		public KeyCode[] defaults = new KeyCode[2];
	}

	class Axis
	{
		public string negative, positive;
		public float value;
		public int frame;
	}

	const string PrefsPrefix = "cInput.";
	const string WaitingText = ". . .";
	const float Sensitivity = 3f, Gravity = 3f;

	static readonly Dictionary<string, Binding> inputs = new Dictionary<string, Binding>();
	static readonly Dictionary<string, Axis> axes = new Dictionary<string, Axis>();
	static readonly HashSet<string> reported = new HashSet<string>();
	static readonly KeyCode[] allKeys = (KeyCode[])Enum.GetValues(typeof(KeyCode));
	static cInput driver;
	static Binding waiting;
	static int waitingSlot, waitingSince;

	// ---- defining inputs (called by the game's InputManager) ----

	/// <summary>Defines an input and its default keys; a saved binding of that name is used instead of the defaults.</summary>
	public static void SetKey(string name, string primary, string secondary = null)
	{
		Init();
		Binding b = new Binding { name = name };
		b.defaults[0] = Parse(primary);
		b.defaults[1] = Parse(secondary);
		string saved = PlayerPrefs.GetString(PrefsPrefix + name, null);
		string[] parts = saved == null ? null : saved.Split('|');
		if (parts != null && parts.Length == 2)
		{
			b.keys[0] = Parse(parts[0]);
			b.keys[1] = Parse(parts[1]);
		}
		else
		{
			b.keys[0] = b.defaults[0];
			b.keys[1] = b.defaults[1];
		}
		inputs[name] = b;
	}

	/// <summary>Defines an axis going from -1 (negativeInput held) to 1 (positiveInput held); both are names of inputs.</summary>
	public static void SetAxis(string name, string negativeInput, string positiveInput)
	{
		Init();
		axes[name] = new Axis { negative = negativeInput, positive = positiveInput, frame = Time.frameCount };
	}

	// ---- reading inputs ----

	public static bool GetKey(string name) { return Check(name, Input.GetKey); }
	public static bool GetKeyDown(string name) { return Check(name, Input.GetKeyDown); }
	public static bool GetKeyUp(string name) { return Check(name, Input.GetKeyUp); }
	public static bool GetButton(string name) { return GetKey(name); }
	public static bool GetButtonDown(string name) { return GetKeyDown(name); }

	/// <summary>The axis value: each frame it moves toward the held direction by 3 a second and back to 0 by 3 a
	/// second (unscaled time), jumping to 0 first when the direction reverses.</summary>
	public static float GetAxis(string name)
	{
		Axis a = FindAxis(name);
		if (a == null) return 0f;
		Step(a);
		return a.value;
	}

	/// <summary>The name of the key bound to the input (which: 1 primary, 2 secondary), or ". . ." while ChangeKey waits for it.</summary>
	public static string GetText(string name, int which = 1)
	{
		Binding b = Find(name);
		if (b == null) return "";
		int slot = which == 2 ? 1 : 0;
		if (waiting == b && waitingSlot == slot) return WaitingText;
		return b.keys[slot].ToString();
	}

	// ---- changing inputs ----

	/// <summary>Waits for the next key the player presses (from the next frame on; mouse buttons are ignored,
	/// Escape cancels) and binds it to the input's primary (which 1) or secondary (which 2) key.</summary>
	public static void ChangeKey(string name, int which = 1)
	{
		Binding b = Find(name);
		if (b == null) return;
		waiting = b;
		waitingSlot = which == 2 ? 1 : 0;
		waitingSince = Time.frameCount;
	}

	/// <summary>Puts every input back on its SetKey defaults and forgets the saved bindings.</summary>
	public static void ResetInputs()
	{
		Init();
		waiting = null;
		foreach (Binding b in inputs.Values)
		{
			b.keys[0] = b.defaults[0];
			b.keys[1] = b.defaults[1];
			if (PlayerPrefs.HasKey(PrefsPrefix + b.name)) PlayerPrefs.DeleteKey(PrefsPrefix + b.name);
		}
		foreach (Axis a in axes.Values) a.value = 0f;
	}

	// ---- the driver ----

	void Update()
	{
		foreach (Axis a in axes.Values) Step(a);
		if (waiting == null || Time.frameCount <= waitingSince) return;
		foreach (KeyCode k in allKeys)
		{
			if (k == KeyCode.None || (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6) || !Input.GetKeyDown(k)) continue;
			Binding b = waiting;
			waiting = null;
			if (k != KeyCode.Escape)
			{
				b.keys[waitingSlot] = k;
				Save(b);
			}
			return;
		}
	}

	// ---- helpers ----

	/// <summary>Creates the hidden driver on first use. A driver that existed but is gone means the player was
	/// restarted (Engine.Reset): the inputs defined before go too, and the game defines them again.</summary>
	static void Init()
	{
		if (driver != null) return;
		if (!ReferenceEquals(driver, null))
		{
			inputs.Clear();
			axes.Clear();
			reported.Clear();
			waiting = null;
		}
		GameObject go = new GameObject("cInput");
		go.hideFlags = HideFlags.HideAndDontSave;
		DontDestroyOnLoad(go);
		driver = go.AddComponent<cInput>();
	}

	static Binding Find(string name)
	{
		Init();
		Binding b;
		if (name != null && inputs.TryGetValue(name, out b)) return b;
		if (reported.Add("input " + name)) Debug.LogError("cInput: no input named \"" + name + "\" was defined with SetKey.");
		return null;
	}

	static Axis FindAxis(string name)
	{
		Init();
		Axis a;
		if (name != null && axes.TryGetValue(name, out a)) return a;
		if (reported.Add("axis " + name)) Debug.LogError("cInput: no axis named \"" + name + "\" was defined with SetAxis.");
		return null;
	}

	static bool Check(string name, Func<KeyCode, bool> test)
	{
		Binding b = Find(name);
		if (b == null) return false;
		return (b.keys[0] != KeyCode.None && test(b.keys[0])) || (b.keys[1] != KeyCode.None && test(b.keys[1]));
	}

	/// <summary>Moves the axis once per frame, by whichever comes first: the driver's Update or a GetAxis.</summary>
	static void Step(Axis a)
	{
		if (a.frame == Time.frameCount) return;
		a.frame = Time.frameCount;
		float dt = Time.unscaledDeltaTime;
		float target = Raw(a);
		if (target == 0f) a.value = Mathf.MoveTowards(a.value, 0f, Gravity * dt);
		else
		{
			if (a.value * target < 0f) a.value = 0f;
			a.value = Mathf.MoveTowards(a.value, target, Sensitivity * dt);
		}
	}

	static float Raw(Axis a)
	{
		return (GetKey(a.positive) ? 1f : 0f) - (GetKey(a.negative) ? 1f : 0f);
	}

	static KeyCode Parse(string key)
	{
		KeyCode k;
		if (string.IsNullOrEmpty(key)) return KeyCode.None;
		if (Enum.TryParse(key.Replace(" ", ""), true, out k) && Enum.IsDefined(typeof(KeyCode), k)) return k;
		if (reported.Add("key " + key)) Debug.LogError("cInput: \"" + key + "\" is not a key name; bound to None.");
		return KeyCode.None;
	}

	static void Save(Binding b)
	{
		PlayerPrefs.SetString(PrefsPrefix + b.name, b.keys[0] + "|" + b.keys[1]);
	}
}
