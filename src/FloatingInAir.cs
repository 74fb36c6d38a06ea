/*
 * Drives the owner's FlyingEnemyController every frame with one of four movement calls chosen by
 * floatingType, passing the follow and wander weights and, for directional floating, degree and
 * speed. The action does not finish on its own unless the owner lacks the controller, in which
 * case it logs the owner's name and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory (ActionCategory.Input)]
public class FloatingInAir : FsmStateAction {
	
	public MovementType floatingType;
	public FsmOwnerDefault go;
	
	public FsmFloat degree;
	public FsmFloat followWeight=5;
	public FsmFloat wanderWeight=0.1f;
	public FsmFloat speed=8;
	
	public enum MovementType
	{
		Floating,
		FleeToTarget,
		FleeToPlayer,
		FloatToDirection
	}


	public override void OnUpdate() {
		GameObject enemy = Fsm.GetOwnerDefaultTarget(go);;
		if(enemy.GetComponent<FlyingEnemyController>())
		{
			if(floatingType == MovementType.Floating)
			{
				enemy.GetComponent<FlyingEnemyController>().Floating(followWeight.Value,wanderWeight.Value);
			}
			else if(floatingType == MovementType.FleeToPlayer)
			{
				enemy.GetComponent<FlyingEnemyController>().FleeFromPlayer(followWeight.Value,wanderWeight.Value);
			}
			else if(floatingType == MovementType.FleeToTarget)
			{
				// The target passed here is the enemy's own current position, read fresh each
				// frame.
				enemy.GetComponent<FlyingEnemyController>().FleeFromTarget(followWeight.Value,wanderWeight.Value,enemy.transform.position);
			}
			else if(floatingType == MovementType.FloatToDirection)
			{
				enemy.GetComponent<FlyingEnemyController>().FloatToDirection(degree.Value,speed.Value,followWeight.Value,wanderWeight.Value);
			}
		}
		else
		{
			Debug.Log(enemy.name+" does not contains a FlyEnemyController");
			Finish();
		}
	}
}
