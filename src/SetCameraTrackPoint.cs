/*
 * Gives gameobject's CameraTracker new start and destination NavPoints, taken from the two point
 * objects, then finishes. All three are plain GameObject fields set in the editor rather than FSM
 * variables.
 */
using HutongGames.PlayMaker;
using UnityEngine;

    [ActionCategory(ActionCategory.GameObject)]
    public class SetCameraTrackPoint : FsmStateAction
    {
        public GameObject gameobject;

        public GameObject startpoint;
        public GameObject destinationpoint;

        public override void OnEnter()
        {
            CameraTracker trackCamera = gameobject.GetComponent<CameraTracker>();
            trackCamera.startPoint = startpoint.GetComponent<NavPoint>();
            trackCamera.destinationPoint = destinationpoint.GetComponent<NavPoint>();
            Finish();
        }
    }
