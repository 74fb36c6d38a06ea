/*
 * PlayMaker action that enables or disables the BlurEffect on the main camera to match blur. It
 * writes only when the value differs.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Camera)]
public class SetMainCameraBlur : FsmStateAction {

	public bool blur;

	public override void OnEnter ()
	{
		if((Camera.mainCamera.gameObject.GetComponent<BlurEffect>()).enabled != blur)
		{
			(Camera.mainCamera.gameObject.GetComponent<BlurEffect>()).enabled = blur;
		}
        Finish();
	}
}
