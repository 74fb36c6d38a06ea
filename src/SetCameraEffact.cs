/*
 * PlayMaker action that turns blur on or off on the CameraFocus front camera of the main camera.
 * It writes BlurEffect.enabled only when the value differs from blur.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Camera)]
public class SetCameraEffact : FsmStateAction {

	public bool blur;

	public override void OnEnter ()
	{
		if((Camera.mainCamera.gameObject.GetComponent<CameraFocus>().cameraFront.GetComponent<BlurEffect>()).enabled != blur)
		{
			(Camera.mainCamera.gameObject.GetComponent<CameraFocus>().cameraFront.GetComponent<BlurEffect>()).enabled = blur;
		}
        Finish();
	}
}
