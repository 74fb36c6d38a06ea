/*
 * A PlayMaker action that drives a direction-arrow UI through the PlayMakerFSM found on
 * GameMain.Instance.UI.direction. On entry it either sends that FSM "Hide", or reads the FSM's
 * current "pos" and "rot", replaces them according to the chosen position and direction modes,
 * writes "setPos", "setRot" and optionally "time", and then sends "Show". Both paths call Finish
 * inside OnEnter.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Color)]
public class ShowArrow : FsmStateAction
{
	public FsmBool hide;

	public ShowArrow.ArrowPosition arrowPosistion;

	public ShowArrow.ArrowDirection arrowDirection;

	public FsmFloat showTime;

	public FsmGameObject position;

	public FsmVector3 rotation;

	private Vector3 pos;

	private Vector3 rot;

	public override void Reset()
	{
		this.hide = false;
		this.showTime = 0f;
		this.position = null;
		this.rotation = Vector3.zero;
	}

	public override void OnEnter()
	{
		if (hide.Value)
		{
			GameMain.Instance.UI.direction.GetComponent<PlayMakerFSM>().SendEvent("Hide");
			base.Finish();
			return;
		}
		pos = GameMain.Instance.UI.direction.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("pos").Value;
		rot = GameMain.Instance.UI.direction.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("rot").Value;
		if (this.arrowPosistion == ShowArrow.ArrowPosition.Right)
		{
			// Right and Left set only x, to 1.2 or -0.2, and keep the FSM's current y and z.
			pos = new Vector3(1.2f, pos.y, pos.z);
		}
		else if (this.arrowPosistion == ShowArrow.ArrowPosition.Left)
		{
			pos = new Vector3(-0.2f, pos.y, pos.z);
		}
		else if (this.arrowPosistion == ShowArrow.ArrowPosition.Customize)
		{
			// Customize needs a target object, which Reset leaves null. Its world position is
			// mapped to UI space, and the original depth z is put back.
			float z = pos.z;
			pos = TelvoRioUI.FromeWorldToUIPosition(position.Value.transform.position);
			pos.z = z;
		}
		if (this.arrowDirection == ShowArrow.ArrowDirection.Right)
		{
			// Each fixed direction is a z rotation in 90-degree steps, with Right at 0.
			rot = Vector3.zero;
		}
		else if (this.arrowDirection == ShowArrow.ArrowDirection.Up)
		{
			rot = new Vector3(0f, 0f, 90f);
		}
		else if (this.arrowDirection == ShowArrow.ArrowDirection.Left)
		{
			rot = new Vector3(0f, 0f, 180f);
		}
		else if (this.arrowDirection == ShowArrow.ArrowDirection.Down)
		{
			rot = new Vector3(0f, 0f, 270f);
		}
		else if (this.arrowDirection == ShowArrow.ArrowDirection.Customize)
		{
			rot = rotation.Value;
		}
		// A zero or negative showTime leaves the FSM's "time" value unchanged.
		if (showTime.Value > 0f)
		{
			GameMain.Instance.UI.direction.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("time").Value = showTime.Value;
		}
		// The variables are written before "Show" is sent, so the FSM reads the new values when it
		// handles that event.
		GameMain.Instance.UI.direction.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("setPos").Value = pos;
		GameMain.Instance.UI.direction.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("setRot").Value = rot;
		GameMain.Instance.UI.direction.GetComponent<PlayMakerFSM>().SendEvent("Show");
		base.Finish();
	}

	public enum ArrowDirection
	{
		Right,
		Up,
		Left,
		Down,
		Customize
	}

	public enum ArrowPosition
	{
		Right,
		Left,
		Customize
	}
}
