/*
 * Resolves the owner and reads its LadyBaiAI component once on entry. When everyFrame is set, it
 * does this again on every update instead of finishing.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class InitGhostFireCannon : FsmStateAction
    {

        [RequiredField]
        public FsmOwnerDefault gameObject;

        private GameObject target;

        public bool everyFrame;

        public override void Reset()
        {
            target = null;
            everyFrame = false;
        }
        public override void OnEnter()
        {
            DoAction();
            // With everyFrame left false, the action finishes right after the first lookup, so the
            // state can move on.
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
            DoAction();
        }

        private void DoAction()
        {
            target = Fsm.GetOwnerDefaultTarget(gameObject);
            if (target == null)
            {
                return;
            }

            LadyBaiAI manager = target.GetComponent<LadyBaiAI>();
            if (manager != null)
            {
            }
        }
    }
}
