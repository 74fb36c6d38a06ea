/*
 * Calls StartShotGhostFire on the assigned object's GhostFireGroup with interval, speed and delay,
 * then finishes at once; with no object assigned, it only finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class ShotGhostFireNomal : FsmStateAction
    {
        [RequiredField]
        public GameObject ghostFireGroup;
        public float interval;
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


        private void DoAction()
        {
            if (ghostFireGroup == null)
            {
                return;
            }
            // The group component is read fresh on each entry and not cached.
            GhostFireGroup group = ghostFireGroup.GetComponent<GhostFireGroup>();
            group.StartShotGhostFire(interval, speed, delay);
        }

    }
}
