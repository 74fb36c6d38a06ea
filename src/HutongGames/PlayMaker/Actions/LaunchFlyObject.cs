/*
 * Calls Shot on the owner's FlyObject component and finishes in the same frame; if the owner or
 * the component is missing, it just finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class LaunchFlyObject : FsmStateAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;

        private GameObject target;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            DoAction();
            Finish();
        }

        public override void OnUpdate() { }
        private void DoAction()
        {
            // The owner is resolved on every entry, so a changed FsmOwnerDefault takes effect the
            // next time the state is entered.
            target = Fsm.GetOwnerDefaultTarget(gameObject);
            if (target == null)
            {
                return;
            }
            FlyObject manager = target.GetComponent<FlyObject>();
            if (manager != null)
            {
                manager.Shot();
            }
        }
    }
}
