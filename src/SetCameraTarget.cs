/*
 * Moves the object named Camera Center to the owner-default target's position every frame while
 * the state is active; the action never finishes itself.
 */
using HutongGames.PlayMaker;
using UnityEngine;

    [ActionCategory(ActionCategory.GameObject)]
    public class SetCameraTarget : FsmStateAction
    {
        public FsmOwnerDefault target;


        public override void OnUpdate()
        {
            GameObject control = GameObject.Find("Camera Center");
            control.transform.position = Fsm.GetOwnerDefaultTarget(target).transform.position;
        }
    }
