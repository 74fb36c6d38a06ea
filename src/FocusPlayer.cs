/*
 * Points the main camera's CameraScrolling at the player's object, passing false as SetTarget's
 * second argument, and sets its springiness from the plain speed field, which defaults to 3.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

	
	[ActionCategory("TelvoRioCamera")]
	[HutongGames.PlayMaker.Tooltip("SetFocusToPlayer")]
	
	public class FocusPlayer : FsmStateAction

	{
		public float speed = 3f;

		public override void OnEnter()
		{
			Camera.mainCamera.GetComponent<CameraScrolling>().SetTarget(DataManager.Instance.player.playerObject.transform, false);
			Camera.mainCamera.GetComponent<CameraScrolling>().springiness = speed;
			Finish();
		}
	}
