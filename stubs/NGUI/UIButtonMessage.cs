// Stand-in for NGUI's UIButtonMessage: on its trigger it sends functionName to the target (its own object when
// none is set, with includeChildren to the whole tree), passing its own GameObject.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnScrollUp, OnScrollDown }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
	void OnHover(bool isOver)
	{
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
	}
	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}
	void OnScroll(float delta)
	{
		if (enabled && ((delta > 0f && trigger == Trigger.OnScrollUp) || (delta < 0f && trigger == Trigger.OnScrollDown))) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject to = target != null ? target : gameObject;
		if (includeChildren)
		{
			foreach (Transform t in to.GetComponentsInChildren<Transform>(true))
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
