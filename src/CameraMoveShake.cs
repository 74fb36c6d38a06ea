/*
 * Copies the enable flag and the degree into the main camera's CameraScrolling shake settings when
 * the state is entered, then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

	[ActionCategory("TelvoRioCamera")]
	public class CameraMoveShake : FsmStateAction
	{
		public FsmBool enable;//开启移动或震动
		public FsmFloat degree;//震动、移动的幅度
		
		public override void OnEnter()
		{
			Camera.mainCamera.GetComponent<CameraScrolling>().startCameraShake = enable.Value;
			Camera.mainCamera.GetComponent<CameraScrolling>().cameraShake = degree.Value;
			
			Finish();
		}
	}
