// Stand-in for Unity's Input: keys and mouse buttons fed by the host and the tests through
// Input.Press / Release / Tap (those three are the stand-in's own driving API, see README); the
// "Horizontal" and "Vertical" axes follow the arrow keys and W/A/S/D, as Unity's default input settings do.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>(), taps = new HashSet<KeyCode>();

		// ---- driving API (host and tests) ----
		/// <summary>The key goes down at the next frame and stays held.</summary>
		public static void Press(KeyCode key) { pendingDown.Add(key); }
		/// <summary>The key comes up at the next frame.</summary>
		public static void Release(KeyCode key) { pendingUp.Add(key); }
		/// <summary>The key goes down at the next frame and comes up at the frame after.</summary>
		public static void Tap(KeyCode key) { pendingDown.Add(key); taps.Add(key); }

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
			held.Clear(); down.Clear(); up.Clear(); pendingDown.Clear(); pendingUp.Clear(); taps.Clear();
			mousePosition = Vector3.zero;
		}

		// ---- Unity's API ----
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static float GetAxis(string name)
		{
			if (name == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
			if (name == "Vertical") return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
			return 0f;
		}
		static float Axis(KeyCode a, KeyCode b) { return held.Contains(a) || held.Contains(b) ? 1f : 0f; }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static Vector3 mousePosition { get; set; }
	}
}
