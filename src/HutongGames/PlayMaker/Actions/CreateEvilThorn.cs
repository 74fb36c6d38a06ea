/*
 * Hands the editor's amount and delay to StartInitThorns on the EvilThornGroup of the assigned
 * object; with no object assigned, the action does nothing.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class CreateEvilThorn : FsmStateAction
    {
        [RequiredField]
        public GameObject gameObject;
        public int amount;
        public float delay;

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
            // With no object assigned there is no group to start, so the action returns quietly.
            if (gameObject == null)
            {
                return;
            }
            EvilThornGroup group = gameObject.GetComponent<EvilThornGroup>();
            group.StartInitThorns(amount, delay);
        }
    }
}
