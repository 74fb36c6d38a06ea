/*
 * Spawns a copy of animObject at the owner's position and links the copy's attack and shadow parts
 * back to the owner. It acts once on entry and does not call Finish.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Other")]
	public class CreateAnimObject : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject self;
		public FsmGameObject animObject;


		public override void Reset()
		{
			
		}
		public override void OnEnter()
		{
			DoAction();
		}
		public override void OnExit()
		{
		
		}
		public override void OnUpdate()
		{
		}
		private void DoAction()
		{	
			self=Fsm.GetOwnerDefaultTarget(gameObject);
			if(self==null)
				return;
			EnemyController ec=self.GetComponent<EnemyController>();
			Quaternion rotation=new Quaternion();
			// The alternate rotation is used only when the owner has an EnemyController whose
			// movement points toward negative x; otherwise the default-constructed Quaternion is
			// passed.
			if(ec!=null&&ec.movement.direction.x<0)
			{
				rotation=new Quaternion(0, -180, 0, 0);
			}
			
			GameObject aniOje=GameObject.Instantiate(animObject.Value, self.transform.position, rotation) as GameObject;
			// Every AttackProperty anywhere in the copy's hierarchy gets the owner as father, and
			// the copy's own ShadowHelper, if present, gets it as parent.
			foreach(AttackProperty ap in aniOje.GetComponentsInChildren<AttackProperty>())
			{
				ap.father=self;
			}
			if(aniOje.GetComponent<ShadowHelper>()!=null)
			{
				aniOje.GetComponent<ShadowHelper>().parent=self;
			}
		}
	}
}
