/*
 * Makes another unit blink by writing the target and the x/y offsets into that unit's FSM named
 * "LogicFSM". It then sends that FSM FloatBlinkTo or BlinkTo, chosen by floatBlink.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Move")]
    public class MakeBlink: FsmStateAction
    {
        [RequiredField]
        public GameObject blinkUnit;
        public GameObject target;
        public bool floatBlink;
        public float offsetx;
        public float offsety;
        public override void Reset()
        {
            offsetx = 0;
            offsety = 0;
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
            if (blinkUnit == null || target == null)
            {
                return;
            }
            PlayMakerFSM logicFSM = null;
            // Every FSM component is checked, so if several are named "LogicFSM", the last one
            // found receives the blink.
            foreach (PlayMakerFSM fsm in blinkUnit.GetComponents<PlayMakerFSM>())
            {
                if (fsm.FsmName.Equals("LogicFSM"))
                {
                    logicFSM = fsm;
                }
            }
            // The variables are written before the event is sent, so the receiving FSM reads the
            // new target and offsets when it reacts.
            logicFSM.FsmVariables.GetFsmGameObject("BlinkTarget").Value = target;
            logicFSM.FsmVariables.GetFsmFloat("BlinkOffsetX").Value = offsetx;
            logicFSM.FsmVariables.GetFsmFloat("BlinkOffsetY").Value = offsety;
            if (floatBlink)
            {
                logicFSM.SendEvent("FloatBlinkTo");
            }
            else
            {
                logicFSM.SendEvent("BlinkTo");
            }
        }
    }
}
