// Stand-in for NGUI's UICamera: keeps the selected and hovered UI objects and delivers NGUI's events to them by
// SendMessage (OnHover, OnPress, OnSelect, OnClick, OnKey, OnInput, OnScroll). The first enabled UICamera reads
// the engine's Input each frame: the mouse (raycast through its camera), arrow keys and W/A/S/D (OnKey), Return
// or joystick button 0 (press and click on the selected object), Escape or joystick button 1 (OnKey Escape),
// and with useController the "Horizontal"/"Vertical" axes. Click and Type are the stand-in's own driving API for
// the host and tests.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
	public bool useKeyboard = true;
	public bool useController = true;

	static readonly List<UICamera> cameras = new List<UICamera>();
	static readonly Dictionary<string, float> nextAxisEvent = new Dictionary<string, float>();
	static GameObject mSelected, mHovered, mMousePressed, mKeyPressed;
	static Vector3 mLastMouse;

	/// <summary>The enabled UI cameras, the first one handling input.</summary>
	public static List<UICamera> list { get { cameras.RemoveAll(c => c == null); return cameras; } }

	void OnEnable() { if (!cameras.Contains(this)) cameras.Add(this); }
	void OnDisable() { cameras.Remove(this); }

	// ---- selection and hover ----------------------------------------------------------------

	/// <summary>The object keyboard and controller events go to. Changing it sends OnSelect(false) to the old
	/// object and OnSelect(true) to the new one, and highlights the new one (OnHover) as NGUI does for keys.</summary>
	public static GameObject selectedObject
	{
		get { return mSelected == null ? null : mSelected; }
		set
		{
			if (mSelected == value) return;
			GameObject old = mSelected;
			bool oldLit = Lit(old), newLit = Lit(value);
			mSelected = value;
			Notify(old, "OnSelect", false);
			if (oldLit && !Lit(old)) Notify(old, "OnHover", false);
			Notify(value, "OnSelect", true);
			if (!newLit && Lit(value)) Notify(value, "OnHover", true);
		}
	}

	/// <summary>The object under the mouse.</summary>
	public static GameObject hoveredObject { get { return mHovered == null ? null : mHovered; } }

	/// <summary>Whether the object shows as hovered: the mouse is over it or it is selected.</summary>
	public static bool IsHighlighted(GameObject go) { return Lit(go); }

	static bool Lit(GameObject go) { return go != null && (go == mSelected || go == mHovered); }

	static void SetHover(GameObject go)
	{
		if (mHovered == go) return;
		GameObject old = mHovered;
		bool oldLit = Lit(old), newLit = Lit(go);
		mHovered = go;
		if (oldLit && !Lit(old)) Notify(old, "OnHover", false);
		if (!newLit && Lit(go)) Notify(go, "OnHover", true);
	}

	static void Notify(GameObject go, string funcName, object arg)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, arg, SendMessageOptions.DontRequireReceiver);
	}

	// ---- driving API (host and tests) -------------------------------------------------------

	/// <summary>A click on the object: OnPress(true), selection, OnPress(false), OnClick.</summary>
	public static void Click(GameObject go)
	{
		Notify(go, "OnPress", true);
		selectedObject = go;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
	}

	/// <summary>The pointer goes down on the object (which becomes selected) or comes up from it.</summary>
	static void Press(GameObject go, bool pressed)
	{
		Notify(go, "OnPress", pressed);
		if (pressed) selectedObject = go;
	}

	/// <summary>A key pressed on the selected object (arrows move the selection through UIButtonKeys).</summary>
	static void Key(KeyCode key) { Notify(selectedObject, "OnKey", key); }

	/// <summary>Text typed into the selected object ('\b' erases, '\n' submits an input field).</summary>
	public static void Type(string text) { Notify(selectedObject, "OnInput", text); }

	// ---- Unity's input ----------------------------------------------------------------------

	void Update()
	{
		if (list.Count == 0 || list[0] != this) return;
		if (useMouse) ProcessMouse();
		if (useKeyboard || useController) ProcessKeys();
	}

	void ProcessMouse()
	{
		Vector3 pos = Input.mousePosition;
		bool down = Input.GetMouseButtonDown(0), up = Input.GetMouseButtonUp(0);
		if (pos != mLastMouse || down || up)
		{
			mLastMouse = pos;
			SetHover(Raycast(pos));
		}
		if (down)
		{
			mMousePressed = hoveredObject;
			Press(mMousePressed, true);
		}
		if (up)
		{
			GameObject pressed = mMousePressed;
			mMousePressed = null;
			Notify(pressed, "OnPress", false);
			if (pressed != null && pressed == mHovered) Notify(pressed, "OnClick", null);
		}
		float wheel = Input.GetAxis("Mouse ScrollWheel");
		if (wheel != 0f) Notify(hoveredObject, "OnScroll", wheel);
	}

	void ProcessKeys()
	{
		bool submitDown = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || (useController && Input.GetKeyDown(KeyCode.JoystickButton0));
		bool submitUp = Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || (useController && Input.GetKeyUp(KeyCode.JoystickButton0));
		if (submitDown && selectedObject != null)
		{
			mKeyPressed = selectedObject;
			Notify(mKeyPressed, "OnPress", true);
		}
		if (submitUp && mKeyPressed != null)
		{
			GameObject pressed = mKeyPressed;
			mKeyPressed = null;
			Notify(pressed, "OnPress", false);
			if (pressed == selectedObject) Notify(pressed, "OnClick", null);
		}

		int vertical = 0, horizontal = 0;
		if (useKeyboard)
		{
			vertical += GetDirection(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
			horizontal += GetDirection(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
		}
		if (useController)
		{
			vertical += GetDirection("Vertical");
			horizontal += GetDirection("Horizontal");
		}
		if (vertical != 0) Key(vertical > 0 ? KeyCode.UpArrow : KeyCode.DownArrow);
		if (horizontal != 0) Key(horizontal > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow);
		if (useKeyboard && Input.GetKeyDown(KeyCode.Tab)) Key(KeyCode.Tab);
		if (Input.GetKeyDown(KeyCode.Escape) || (useController && Input.GetKeyDown(KeyCode.JoystickButton1))) Key(KeyCode.Escape);
	}

	/// <summary>1 when an "up" key went down this frame, -1 for a "down" key, else 0.</summary>
	public static int GetDirection(KeyCode up0, KeyCode up1, KeyCode down0, KeyCode down1)
	{
		if (Input.GetKeyDown(up0) || Input.GetKeyDown(up1)) return 1;
		if (Input.GetKeyDown(down0) || Input.GetKeyDown(down1)) return -1;
		return 0;
	}

	/// <summary>1 or -1 while the axis is pushed past 0.75 either way, repeating every quarter second (real time).</summary>
	public static int GetDirection(string axis)
	{
		float now = Time.realtimeSinceStartup, next;
		if (nextAxisEvent.TryGetValue(axis, out next) && next > now && next <= now + 0.25f) return 0;
		float value = Input.GetAxis(axis);
		if (value > 0.75f) { nextAxisEvent[axis] = now + 0.25f; return 1; }
		if (value < -0.75f) { nextAxisEvent[axis] = now + 0.25f; return -1; }
		return 0;
	}

	/// <summary>Whether the mouse is over a UI collider (with no UI camera in the scene: whether an object is
	/// hovered through the driving API).</summary>
	public static bool MouseRayCast()
	{
		if (list.Count == 0) return hoveredObject != null;
		return Raycast(Input.mousePosition) != null;
	}

	// The object whose collider is first hit by a ray from a UI camera through the screen point.
	static GameObject Raycast(Vector3 screenPos)
	{
		foreach (UICamera uc in list)
		{
			Camera cam = uc.GetComponent<Camera>();
			if (cam == null || !cam.enabled) continue;
			Ray ray = cam.ScreenPointToRay(screenPos);
			RaycastHit hit;
			if (Physics.Raycast(ray.origin, ray.direction, out hit, cam.farClipPlane - cam.nearClipPlane, cam.cullingMask))
				return hit.collider.gameObject;
		}
		return null;
	}
}
