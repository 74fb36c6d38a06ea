/*
 * Starts the FallingFaceGroup on the assigned object with the editor's amount and delay, then
 * finishes at once; with no object assigned, it only finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class InitFallingFace : FsmStateAction
    {
        [RequiredField]
        public GameObject fallingFaceGroup;
        public int amount;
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
            if (fallingFaceGroup == null)
            {
                return;
            }
            // The group component is read fresh on each entry and not cached.
            FallingFaceGroup group = fallingFaceGroup.GetComponent<FallingFaceGroup>();
            group.StartInitFaces(amount, delay);
        }

    }
}
