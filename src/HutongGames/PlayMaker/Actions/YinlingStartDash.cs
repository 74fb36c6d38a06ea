/*
 * Passes count and delay to StartDash on the assigned object's YinlingDashManager, then finishes
 * in the same frame; with no object assigned, it only finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class YinlingStartDash : FsmStateAction
    {
        [RequiredField]
        public GameObject dashManager;//yinling dash manager
        public int count;
        public float delay;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            DoAction();
            Finish();
        }

        public override void OnExit()
        {
        }


        private void DoAction()
        {
            if (dashManager == null)
            {
                return;
            }
            // The manager component is read fresh on each entry and not cached.
            YinlingDashManager group = dashManager.GetComponent<YinlingDashManager>();
            group.StartDash(count, delay);
        }

    }
}
