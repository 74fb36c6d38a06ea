/*
 * Calls ResetGravity on the owner's EnemyController after delay seconds and then finishes; delays
 * under 0.001 act on entry.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("AI Action - Move")]
	public class ResetGravityDelay:FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject target;
		public float delay;
		float timer=0f;
		public override void Reset()
		{
			timer=0f;
			target=null;
		}
		public override void OnEnter()
		{
			timer=0f;
			if(delay<0.001f)
			{
				DoAction();
				Finish();
			}
		}
		public override void OnUpdate()
		{
			// The timer fires on the first frame it passes delay, so delay 1 with 0.25-second
			// frames fires on the fifth frame, at 1.25, because 1.0 is not greater than 1.
			timer+=Time.deltaTime;
			if(timer>delay)
			{
				DoAction();
				Finish();
			}
		}
		private void DoAction()
		{	
			target=Fsm.GetOwnerDefaultTarget(gameObject);
			if(target==null)
				return;

			EnemyController ec = target.GetComponent<EnemyController>();
			ec.ResetGravity();
		}
		
	}
}
