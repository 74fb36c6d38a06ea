/*
 * PlayMaker action that moves an object along a jump every frame. By default it advances x at
 * horizontalSpeed and puts y on the parabola y = a(x - vertex.x)^2 + vertex.y. With verticalOnly
 * set, it moves straight up at verticalSpeed instead. Either way it moves through the
 * CharacterController when one is present, otherwise through the transform.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Level)]
[Tooltip ("Jump up movement")]

public class JumpMovement : FsmStateAction
{
	[RequiredField]
	public FsmOwnerDefault gameObject;

	[RequiredField]
	public FsmVector3 vertex;
	[RequiredField]
	public FsmBool verticalOnly = false;
	[RequiredField]
	public FsmFloat horizontalSpeed = 1f;
	[RequiredField]
	public FsmFloat a = 0f;
	public FsmFloat verticalSpeed = 0f;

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
		if(!verticalOnly.Value)
		{		
			Vector3 offset = go.transform.position;
			offset.x = go.transform.position.x + horizontalSpeed.Value * Time.deltaTime;
			// y is recomputed from x each frame rather than accumulated: with a = -1 and vertex
			// (0, 2), x = 1 gives y = 1. A negative a makes the vertex the peak.
			offset.y = a.Value * (offset.x - vertex.Value.x) * (offset.x - vertex.Value.x) + vertex.Value.y;
			
			if(go.GetComponent<CharacterController>())
			{
				go.GetComponent<CharacterController>().Move(offset - go.transform.position);
			}else
			{
				go.transform.position += offset - go.transform.position;
			}
		}else
		{
			if(go.GetComponent<CharacterController>())
			{
				go.GetComponent<CharacterController>().Move(new Vector3(0,1,0) * verticalSpeed.Value * Time.deltaTime);
			}else
			{			
				go.transform.position += new Vector3(0,1,0) * verticalSpeed.Value * Time.deltaTime;
			}
		}
    }	
}
