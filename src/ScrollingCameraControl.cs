/*
 * Finds the object named Camera Track, sets its CameraTracker's enableCameraScrolling from this
 * action's flag, which defaults to true, and finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

	[ActionCategory(ActionCategory.Input)]
	[HutongGames.PlayMaker.Tooltip("Control Scrolling Camera")]
	public class ScrollingCameraControl : FsmStateAction
	{
		 CameraTracker cameraController;
		public FsmBool enableCameraScrolling = true;
		
		public override void OnEnter()
		{
			this.cameraController = UnityEngine.GameObject.Find("Camera Track").GetComponent<CameraTracker>() ;
			cameraController.enableCameraScrolling=(enableCameraScrolling.Value);
		    
			Finish();
		}
	}
