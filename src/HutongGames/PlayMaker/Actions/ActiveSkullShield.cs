/*
 * A PlayMaker state action that counts down delay seconds, then turns on the skull shield of the
 * owner's LadyHongAI and finishes the state.
 */
using System;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("AI Action - Attack")]
	public class ActiveSkullShield : FsmStateAction {
		[RequiredField]
		public FsmOwnerDefault gameObject;
		
		public float delay;
		private float temp;
		
		public ActiveSkullShield(){
		}

		public override void Reset() {
		}
		
		public override void OnEnter() {
			temp = delay;
			// A delay under 0.001, including zero or negative, fires on entry without waiting for
			// any update.
			if (temp < 0.001f){
				DoAction();
				
				Finish();
			}
		}

		public override void OnExit() {
		}
		
		public override void OnUpdate() {
			temp -= UnityEngine.Time.deltaTime;
			if (temp < 0.001f){
				DoAction();
				
				Finish();
			}
		}
		
		private void DoAction() {
			UnityEngine.GameObject self = this.Fsm.GetOwnerDefaultTarget(this.gameObject);
			if (self == null)
				return;
			
			LadyHongAI lhAI = self.GetComponent<LadyHongAI>();
			lhAI.ActiveSkullShield(true);
		}
	}
}
