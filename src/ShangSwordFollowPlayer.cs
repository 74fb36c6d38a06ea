/*
 * Each frame calls one ShangSword movement method on the owner, chosen by type. ToTarget and
 * ToDirection need a target or a non-zero direction; without one they log an error and finish. The
 * other types never finish on their own.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory (ActionCategory.Input)]
public class ShangSwordFollowPlayer : FsmStateAction {

	public FsmOwnerDefault go;

	public MovementType type;
	
	public FsmGameObject target;
	
	public FsmVector3 direction = Vector3.zero;

	public enum MovementType
	{
		FollowPlayer,
		ToTarget,
		ToDirection,
		Defense,
		Storm
	}

	public override void OnUpdate()
	{
		GameObject ss=Fsm.GetOwnerDefaultTarget(go);; // 获取尚剑GameObject
		if(type == MovementType.FollowPlayer)
		{
			ss.GetComponent<ShangSword>().FollowingPlayer();
		}
		else if (type == MovementType.ToTarget)
		{
			if(target.Value == null)
			{
			    Debug.LogError("Script ShangSwordFollowPlayer: Target Should not be null");
				Finish();
				return;
			}
			ss.GetComponent<ShangSword>().FlyToTarget(target.Value);
		}
		else if (type == MovementType.ToDirection)
		{
			// A zero vector counts as unset here, since direction defaults to Vector3.zero.
			if(direction.Value == Vector3.zero)
			{
			    Debug.LogError("Script ShangSwordFollowPlayer: direction Should not be null");
				Finish();
				return;
			}
			ss.GetComponent<ShangSword>().FlyToDirection(direction.Value);
		}
		else if(type == MovementType.Defense)
		{
			ss.GetComponent<ShangSword>().DefenseMovement();
		}
		else if(type == MovementType.Storm)
		{
			ss.GetComponent<ShangSword>().FlyForward();
		}
	}
}
