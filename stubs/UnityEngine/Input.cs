// Stand-in for Unity's Input: keys, mouse buttons and axes fed by the host and the tests through
// Input.Press / Release / Tap / SetAxis (those four are the stand-in's own driving API, see README).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>(), taps = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		// ---- driving API (host and tests) ----
		/// <summary>The key goes down at the next frame and stays held.</summary>
		public static void Press(KeyCode key) { pendingDown.Add(key); }
		/// <summary>The key comes up at the next frame.</summary>
		public static void Release(KeyCode key) { pendingUp.Add(key); }
		/// <summary>The key goes down at the next frame and comes up at the frame after.</summary>
		public static void Tap(KeyCode key) { pendingDown.Add(key); taps.Add(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void BeginFrame()
		{
			foreach (KeyCode k in pendingDown) if (held.Add(k)) down.Add(k);
			foreach (KeyCode k in pendingUp) if (held.Remove(k)) up.Add(k);
			pendingDown.Clear(); pendingUp.Clear();
		}
		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			foreach (KeyCode k in taps) pendingUp.Add(k);
			taps.Clear();
		}
		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); pendingDown.Clear(); pendingUp.Clear(); taps.Clear(); axes.Clear();
			mousePosition = Vector3.zero;
		}

		// ---- Unity's API ----
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKey(string name) { return GetKey(KeyNames.Parse(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyNames.Parse(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyNames.Parse(name)); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static bool GetButton(string name) { return GetAxis(name) != 0f; }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static Vector3 mousePosition { get; set; }
	}

	internal static class KeyNames
	{
		internal static KeyCode Parse(string name)
		{
			KeyCode k;
			if (System.Enum.TryParse(name.Replace(" ", ""), true, out k)) return k;
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			return KeyCode.None;
		}
	}
}
