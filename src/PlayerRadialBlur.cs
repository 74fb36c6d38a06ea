/*
 * Enables the main camera's radial blur on entry and disables it on exit. Each frame it centres
 * the blur on the player, or on overrideGameObject when one is set, and applies amount.
 */
using HutongGames.PlayMaker;
using UnityEngine;

	[ActionCategory("TelvoRioCamera")]
	public class PlayerRadialBlur : FsmStateAction
	{
		public FsmFloat amount = 0f;
		public FsmGameObject overrideGameObject;
		
		private CC_RadialBlur blurEffect;
		private Vector3 upperRightCameraInWorld;
		private Vector3 lowerLeftCameraInWorld;
		
		public override void OnEnter()
		{
			// The viewport corners are converted to world space only once, so the view width used
			// each frame is the width at entry.
			upperRightCameraInWorld = Camera.mainCamera.ViewportToWorldPoint(new Vector3(1f, 1f, 0f));
			lowerLeftCameraInWorld = Camera.mainCamera.ViewportToWorldPoint(new Vector3(0f, 0f, 0f));
			blurEffect = Camera.mainCamera.GetComponent<CC_RadialBlur>();
			blurEffect.enabled = true;
		}

		public override void OnUpdate()
		{
			Vector3 player = GameMain.Instance.player.transform.position;
			
			Vector3 camera = Camera.mainCamera.transform.position;
			Vector2 pixel;
			if(overrideGameObject.Value == null)
			{
				// The centre is 0.5 minus the camera-to-target offset divided by the view size,
				// which gives viewport coordinates. For example, a view 20 wide with the camera at
				// x 10 and the player at x 14 gives 0.5 + 4/20 = 0.7. The height uses twice
				// orthographicSize, which matches the visible height only for an orthographic
				// camera.
				pixel =  new Vector2(0.5f- ((camera.x - player.x)/ (upperRightCameraInWorld.x - lowerLeftCameraInWorld.x)),
					0.5f - ((camera.y - player.y) / (2 * Camera.mainCamera.orthographicSize)));	
			}
			else
			{
				pixel =  new Vector2(0.5f- ((camera.x - overrideGameObject.Value.transform.position.x)/ (upperRightCameraInWorld.x - lowerLeftCameraInWorld.x)),
					0.5f - ((camera.y - overrideGameObject.Value.transform.position.y) / (2 * Camera.mainCamera.orthographicSize)));
			}
			blurEffect.center = pixel;
			blurEffect.amount = amount.Value;
		}
		
		public override void OnExit()
		{
			blurEffect.enabled = false;
		}
	}
