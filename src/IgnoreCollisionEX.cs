/*
 * Objects carrying the tag named by IgnoreTag and a Collider, other than go's GameObject value,
 * have their collisions with the owner-default target's collider ignored or restored according to
 * ignore.
 */
using HutongGames.PlayMaker;
using UnityEngine;

	[ActionCategory("TelvoRioCommon")]
	[HutongGames.PlayMaker.Tooltip("IgnoreCollision")]
	public class IgnoreCollisionEX : FsmStateAction
	{
		public FsmOwnerDefault go;
		
		public FsmString IgnoreTag;
		public FsmBool ignore;
		public override void OnEnter()
		{
			
			GameObject[] g=GameObject.FindGameObjectsWithTag(IgnoreTag.Value);
			foreach(GameObject b in g)
			{
				if(b.GetComponent<Collider>()&&b!=go.GameObject.Value)
					Physics.IgnoreCollision(Fsm.GetOwnerDefaultTarget(go).collider,b.collider,ignore.Value);
			}
			Finish();
		}		
	}
