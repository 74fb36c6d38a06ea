// Stand-in for the PlayMaker/NGUI bridge UIButtonSendFsmEvent: a click on the button sends eventName to fsm.
using UnityEngine;

public class UIButtonSendFsmEvent : MonoBehaviour
{
	/// <summary>The FSM told of the click; the one on this object when not set.</summary>
	public PlayMakerFSM fsm;
	public string eventName;

	void OnClick()
	{
		if (!enabled) return;
		PlayMakerFSM target = fsm != null ? fsm : GetComponent<PlayMakerFSM>();
		if (target != null) target.SendEvent(eventName);
	}
}
