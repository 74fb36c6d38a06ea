/*
 * PlayMaker action that launches an object upward so that it peaks at vetex.y. OnEnter solves the
 * launch speed from the height gap. OnUpdate then applies gravity and moves the object by the new
 * speed each frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Level)]
public class RisingMovement : FsmStateAction
{
	[RequiredField]
	public FsmOwnerDefault gameObject;
	[RequiredField]
	public FsmVector3 vetex;
	private float verticalSpeed;
	[RequiredField]
	public FsmFloat horizontalSpeed = 0f;
	[RequiredField]
	public float gravity = -9.8f;
	
	public override void OnEnter()
    {	
		GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);	
		float h = vetex.Value.y - go.transform.position.y;
		// From v^2 = 2gh: a 4.9-unit rise with gravity -9.8 gives sqrt(96.04) = 9.8. A target
		// below the object makes h negative, and Mathf.Sqrt returns NaN.
		verticalSpeed = Mathf.Sqrt(2 * -gravity * h);
    }

    public override void OnUpdate()
    {		
		GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
		Vector3 offset = go.transform.position;
		// Gravity is applied at full strength here, so the peak matches the
		// height the launch speed was solved for.
		verticalSpeed = verticalSpeed + gravity * Time.deltaTime;
		offset.y += verticalSpeed * Time.deltaTime;

		if(go.GetComponent<CharacterController>())
		{
			go.GetComponent<CharacterController>().Move(offset - go.transform.position);
		}else
		{
			go.transform.position += offset - go.transform.position;
		}
    }
}
