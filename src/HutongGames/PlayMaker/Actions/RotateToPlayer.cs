/*
 * On entry, rotates the owner about the z axis by an angle worked out from its offset to the
 * player, plus angleOffset degrees, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	 [ActionCategory("AI Action - Move")]
	public class RotateToPlayer : FsmStateAction
	{
	
		[Tooltip("The game object to rotate.")]
		[RequiredField]
		public FsmOwnerDefault gameObject;
		public FsmFloat angleOffset;

		
		public override void Reset()
		{			
			 
			gameObject = null;
		}

		
		public override void OnEnter()
		{
			DoRotate();
			Finish();

		}
		
		void DoRotate()
		{
			
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null) 
			{
				return;
			}
			
			float rt=go.transform.localRotation.eulerAngles.z;

			float dX=AIUtil.CalX(go, DataManager.Instance.player.playerObject);

			float degree=AIUtil.CalAngle(go, DataManager.Instance.player.playerObject);

			if (dX<0)
				degree=90+degree;
			else if(dX>0)
				degree=270+degree;

			// The turn is the current z angle minus the target angle, converted to radians for
			// RotateAround. Example: z 10, a negative dX and a CalAngle of 30 give degree 120 and
			// rotate -110, about -1.92 radians.
			float rotate=rt-degree+angleOffset.Value;
			
			go.transform.RotateAround(Vector3.back, rotate*Mathf.PI/180);
			
			
		}

	}
}
