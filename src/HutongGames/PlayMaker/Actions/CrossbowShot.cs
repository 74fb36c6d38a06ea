/*
 * Asks the owner's CrossbowManager to start shooting an arrow, then finishes in the same frame; a
 * missing owner or manager simply ends the action.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class CrossbowShot:FsmStateAction
    {

        [RequiredField]
        public FsmOwnerDefault gameObject;

        private GameObject target;

        public override void Reset()
        {
            target = null;
        }
        public override void OnEnter()
        {
            DoAction();
            Finish();
        }
        
        private void DoAction()
        {
            // The owner is looked up again on every entry, so the action follows whatever
            // FsmOwnerDefault currently points at.
            target = Fsm.GetOwnerDefaultTarget(gameObject);
            if (target == null)
            {
                return;
            }

            CrossbowManager manager = target.GetComponent<CrossbowManager>();
            if (manager != null) {
                manager.StartShotArrow();
            }
        }
    }
}
