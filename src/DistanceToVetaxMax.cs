/*
 * Checks every frame how far the owner is from target and, once the distance reaches maxDistance,
 * sends the event named by sentEvent and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory (ActionCategory.Input)]
public class DistanceToVetaxMax : FsmStateAction {
	
	[RequiredField]
	public FsmOwnerDefault gameObject;

	[RequiredField]
	public FsmVector3 target;

	[RequiredField]
	public FsmFloat maxDistance=1.0f;

	public FsmBool verticalOnly=false;

	public FsmString sentEvent;

	public override void Reset()
	{
		maxDistance=1.0f;
		target=Vector3.zero;
	}

	
	public override void OnUpdate()
	{
		float dist;

		GameObject self=Fsm.GetOwnerDefaultTarget(gameObject);
		// With verticalOnly only the y gap counts; otherwise the full 3D distance is used.
		// Example: owner at (3,4,0), target at the origin and maxDistance 5 gives 5 and fires,
		// while verticalOnly gives 4 and keeps waiting.
		if(!verticalOnly.Value)
		{
			dist = Vector3.Distance(self.transform.position, target.Value);
			if(dist >= maxDistance.Value)
			{
	  			if(sentEvent!=null)
					Fsm.Event(sentEvent.Value);
				Finish();
			}
		}
		else
		{
			dist = Mathf.Abs(self.transform.position.y - target.Value.y);
			if(dist >= maxDistance.Value)
			{
	  			if(sentEvent!=null)
					Fsm.Event(sentEvent.Value);
				Finish();
			}
		}
	}
}
