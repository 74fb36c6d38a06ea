/*
 * Stores DataManager's player object in storeObject when the state is entered, then finishes at
 * once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

	[ActionCategory(ActionCategory.GameObject)]
	public class GetPlayer : FsmStateAction
	{
		public FsmOwnerDefault gameobject;
		public FsmGameObject storeObject;

		public override void OnEnter()
		{
		

			storeObject.Value = DataManager.Instance.player.playerObject;
			Finish();
		}
	}
