/*
 * Points the main camera's CameraScrolling at the target and sets its springiness on entry. It
 * then checks each frame whether the camera is within 1 unit of the target on both x and y; once
 * it is, the action finishes and sends finishEvent if one is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

	[ActionCategory("TelvoRioCamera")]
	[HutongGames.PlayMaker.Tooltip("MoveCamera")]
	public class MoveCamera : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		public FsmGameObject target;
		public FsmEvent finishEvent;
		private GameObject mainCamera;
		public float speed = 3f;
		private float timer;


		public override void OnEnter()
		{
			mainCamera = Camera.mainCamera.gameObject;
			mainCamera.GetComponent<CameraScrolling>().target = target.Value.transform;
			mainCamera.GetComponent<CameraScrolling>().springiness = speed;
			
		}

		public override void OnUpdate()
		{
			// Worked example: target at (5, 2) and camera at (4.3, 2.5) give gaps of 0.7 and 0.5,
			// both under 1, so the action completes.
			if (Mathf.Abs(target.Value.transform.position.x - mainCamera.transform.position.x) < 1f&& Mathf.Abs(target.Value.transform.position.y - mainCamera.transform.position.y) < 1f)
			{
				Finish();
				if (this.finishEvent != null)
				{
					Fsm.Event(this.finishEvent);
				}
			}
		}

		public override void OnExit()
		{
		}
	}
