/*
 * Finishes as soon as its state is entered and does no other work.
 */
using HutongGames.PlayMaker;

using UnityEngine;


	
	[ActionCategory(ActionCategory.GameObject)]
	public class GetCamera : FsmStateAction
	{
		public FsmOwnerDefault gameobject;
		
		public FsmGameObject storeObject;
		
		
		public override void OnEnter()
		{
            Finish();
		}
	}
