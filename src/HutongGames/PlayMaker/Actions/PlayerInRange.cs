/*
 * PlayMaker action that reports whether the player is within distance of the owner object by
 * writing storeResult. It runs once on entry, or every frame while everyFrame is set.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory ("AI Action - Calculate")]
	public class PlayerInRange : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		/// <summary>
		/// The player is looked up again each time the range is calculated.
		/// </summary>
		private GameObject player;
		public FsmFloat distance;
		public bool everyFrame;

		[UIHint(UIHint.Variable)]
		public FsmBool storeResult;

		public override void Reset()
        {
			player = DataManager.Instance.player.playerObject;
			// Reset swaps in a fresh distance of 0, which only counts a player at the very same
			// spot as in range.
			distance = 0f;
            storeResult = null;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            CalDis();
            if (!everyFrame)
            {
                Finish();
            }
        }

        public override void OnExit()
        {

        }

        public override void OnUpdate()
        {
            CalDis();
        }

        private void CalDis()
        {
        	player = DataManager.Instance.player.playerObject;
        	GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
        	// A missing owner or player leaves the stored result unchanged.
        	if(go == null || player == null) return;
        	
        	float distanceToTarget = AIUtil.CalDistance(go, player);
        	
        	// The bound is inclusive, so a player exactly at distance counts as in range.
        	if(distanceToTarget <= distance.Value)
        	{
        		storeResult.Value = true;
        	}else
        	{
        		storeResult.Value = false;
        	}

        }
	}
}
