/*
 * Moves the owner toward target in the x-y plane each frame and finishes, sending finishEvent,
 * once it is within one unit on both axes. OnEnter only caches the owner, and OnUpdate skips
 * frames with no owner or target.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("AI Action - Move")]
	public class UnitMove : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject self;
		public FsmGameObject target;
		public float speed;
		public FsmEvent finishEvent;
		public override void Reset()
		{
			target=null;
		}
		public override void OnEnter()
		{
			self=Fsm.GetOwnerDefaultTarget(gameObject);
			if(self==null)
				return;
			if(target.Value==null)
				return;
		}
		public override void OnExit()
		{
		
		}
		public override void OnUpdate()
		{
			// Without an owner or a target there is nothing to move toward this frame.
			if(self==null||target.Value==null)
				return;
			DoAction();
		}

		
		private void DoAction()
		{	

			Vector3 tempTarget=target.Value.transform.position;
			tempTarget.z=0;

			// A time scale of 0 freezes movement, but the arrival check below still runs. Within 3
			// units the move eases by a Lerp fraction of deltaTime times speed; farther away it
			// steps speed times 7 units per second. Example: speed 2 with 0.02-second frames gives
			// a fraction of 0.04 near, or 0.28 units far.
			if(Time.timeScale!=0)
			{
				if(AIUtil.CalDistance(self, target.Value)<3)
				{
					self.transform.position=Vector3.Lerp(self.transform.position, tempTarget, Time.deltaTime*speed);
				}
				else
				{
					Vector3 temp=tempTarget-self.transform.position;
					temp.z=0;
					self.transform.position=Vector3.Normalize(temp)*Time.deltaTime*speed*7+self.transform.position;
				}
			}
			if(Mathf.Abs(target.Value.transform.position.x-self.transform.position.x)<1)
			{
				if(Mathf.Abs(target.Value.transform.position.y-self.transform.position.y)<1)
				{
					// Finish comes before the event, and the event is sent only when finishEvent
					// is set.
					Finish();
					if(finishEvent!=null)
					{
						Fsm.Event(finishEvent);
					}
				}
			}
		}
		
	}
}
