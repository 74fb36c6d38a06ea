/*
 * Resolves the owner and looks up its LadyBaiAI component, then finishes in the same frame whether
 * or not the owner or component is found.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class ShotGhostFireCannon : FsmStateAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;
        public float speed;

        public override void Reset()
        {
        }
        public override void OnEnter()
        {
            // A missing owner returns early, right after finishing.
            GameObject obj = Fsm.GetOwnerDefaultTarget(gameObject);
            if (obj == null)
            {
                Finish();
                return;
            }
            LadyBaiAI manager = obj.GetComponent<LadyBaiAI>();
            if (manager == null) {
                Finish();
            }
            Finish();
        }
        public override void OnUpdate()
        {
        }
    }
}
