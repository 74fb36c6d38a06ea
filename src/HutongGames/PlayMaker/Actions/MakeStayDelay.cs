/*
 * Calls MakeStay on the owner's EnemyController after delay seconds and then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("AI Action - Move")]
	public class MakeStayDelay:FsmStateAction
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
			// Delays under 0.001 act at once on entry. Otherwise OnUpdate adds frame time until it
			// exceeds delay: delay 0.5 with 0.2-second frames fires on the third frame, at 0.6.
			if(delay<0.001f)
			{
				DoAction();
				Finish();
			}
		}
		public override void OnExit()
		{

		}
		public override void OnUpdate()
		{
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

			target.GetComponent<EnemyController>().MakeStay();
		}
		
	}
}
