/*
 * On entering the state, casts the skill named skillName on the owner's EnemyAI; this action never
 * calls Finish, so it does not end the state itself.
 */
using System;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("AI Action - Attack")]
	public class CastSkill : FsmStateAction {
		[RequiredField]
		public FsmOwnerDefault gameObject;
		UnityEngine.GameObject self;
		public string skillName;
		
		public CastSkill(){
		}

		public override void Reset() {
			self = null;
		}
		
		public override void OnEnter() {
			DoAction();
		}

		private void DoAction() {
			self = this.Fsm.GetOwnerDefaultTarget(this.gameObject);
			if (self == null)
				return;
			
			EnemyAI em = self.GetComponent<EnemyAI>();
			// Owners without an EnemyAI are skipped.
			if(em != null){
				em.GetSkill(skillName).cast();
			}
			
		}
	}
}
