/*
 * Finds every object tagged LevelAttributes that has a Collider and is not go itself, and makes
 * physics ignore or restore collisions between it and go's collider according to ignore.
 */
using UnityEngine;
using HutongGames.PlayMaker;

	[ActionCategory("TelvoRioCommon")]
	[HutongGames.PlayMaker.Tooltip("IgnoreCollision")]
	public class IgnoreCollision : FsmStateAction
	{
		public FsmGameObject go;		
		
		public FsmString IgnoreTag;
		public FsmBool ignore;
		public override void OnEnter()
		{
			
			GameObject[] g=GameObject.FindGameObjectsWithTag("LevelAttributes");
			foreach(GameObject b in g)
			{
				if(b.GetComponent<Collider>()&&b!=go.Value)
				Physics.IgnoreCollision(go.Value.collider,b.collider,ignore.Value);
			}
			Finish();
		}	
	}
