/*
 * Turns the main camera's CameraScrolling component on or off from cameraFocus and sets its
 * springiness from speed when the state is entered, then finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

	[ActionCategory("TelvoRioCamera")]
	[HutongGames.PlayMaker.Tooltip("CameraSitting")]
	public class CameraSitting : FsmStateAction
	{
		public FsmBool cameraFocus;
		public FsmFloat speed;
		
		public override void OnEnter()
		{
			Camera.mainCamera.GetComponent<CameraScrolling>().enabled = cameraFocus.Value;
			Camera.mainCamera.GetComponent<CameraScrolling>().springiness = speed.Value;
			
			Finish();
		}
	}
