/*
 * Passes the chosen object, with true, to the main camera's CameraFocus.SetFocusObject on entry
 * and finishes immediately.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

	[ActionCategory("TelvoRioCamera")]
	[HutongGames.PlayMaker.Tooltip("SetFocusObject")]
	public class SetFocusObject : FsmStateAction
	{
		public FsmGameObject gameObject;
		
		public override void OnEnter()
		{
			Camera.mainCamera.GetComponent<CameraFocus>().SetFocusObject(gameObject.Value, true);
			Finish();
		}
	}
