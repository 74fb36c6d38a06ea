/*
 * PlayMaker action that moves an object each frame along a falling arc. Horizontal speed stays
 * constant, while vertical speed starts at zero on entry and changes with gravity. The object
 * moves through its CharacterController when it has one and its collider is enabled; otherwise the
 * transform is moved directly.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Level)]
public class FallingMovement : FsmStateAction
{
	[RequiredField]
	public FsmOwnerDefault gameObject;

	[RequiredField]
	public FsmFloat horizontalSpeed = 2f;
	[RequiredField]
	public FsmFloat verticalSpeed = 0f;
	[RequiredField]
	public float gravity = -9.8f;

	public override void Reset()
	{
		verticalSpeed = 0;
	}

	public override void OnEnter()
	{
		verticalSpeed = 0;
	}

	// Code that runs on every frame.
    public override void OnUpdate()
    {		
		GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
		Vector3 offset = go.transform.position;
		offset.x = go.transform.position.x + horizontalSpeed.Value * Time.deltaTime;
		// Speed changes by half of gravity per second: after 1 s at -9.8, it is -4.9.
		verticalSpeed.Value = verticalSpeed.Value + 0.5f * gravity * Time.deltaTime;
		offset.y = go.transform.position.y + verticalSpeed.Value * Time.deltaTime;

		if (go.GetComponent<CharacterController>() && go.GetComponent<Collider>().enabled)
		{
			go.GetComponent<CharacterController>().Move(offset - go.transform.position);
		}else
		{
			go.transform.position += offset - go.transform.position;
		}
    }
}
