/*
 * Tells the FallingFaceGroup on the assigned object to shoot its faces with the given speed and
 * delay, then finishes; with no object assigned, it only finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class ShotFallingFace : FsmStateAction
    {
        [RequiredField]
        public GameObject fallingFaceGroup;
        public float speed;
        public float delay;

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
            if (fallingFaceGroup == null)
            {
                return;
            }
            // The group component is read fresh on each entry and not cached.
            FallingFaceGroup group = fallingFaceGroup.GetComponent<FallingFaceGroup>();
            group.StartShotFaces(speed, delay);
        }

    }
}
