/*
 * Moves a lantern enemy each frame. In Flying it drifts near a point offset from the camera center
 * by blending steering forces; in Rushing it flies straight at the player.
 */
using UnityEngine;

public class KongmingDengScrollingController : EnemyScrollingController {
	protected override void Update()
	{
		// Does not call the base Update; copies the FSM's Atkable and Atkedable flags before
		// moving.
		UpdataFSM();
		UpdateMove();
	}
	
	private void UpdataFSM()
	{
		atkable = logicFSM.FsmVariables.GetFsmBool("Atkable").Value;
		atkedable = logicFSM.FsmVariables.GetFsmBool("Atkedable").Value;
	}

	private Vector3 rushDirection = Vector3.zero;
	public float rushSpeed = 20f;
	
	void UpdateMove()
	{
		if (movement.moveType == MoveType.Flying)
		{
			avoidPos = player.transform.position;

			centerPos = cameraController.cameraCenter.transform.position + new Vector3 (movement.offsetToCenter,0,0);

			if (avoidPos.x > transform.position.x)
			{
				movement.heading = 1;
				transform.localRotation =  new Quaternion(0,180,0,0);
			}
			else
			{
				movement.heading = -1;
				transform.localRotation =  new Quaternion(0,0,0,0);
			}
			
			Vector3 moveToCenter = steeringBehaviour.steerForSeek(centerPos);
			Vector3 steer = steeringBehaviour.steerForSeparation("enemy");
			Vector3 flee = Vector3.zero;
			if (Vector3.Distance(transform.position, centerPos) < 3)
			{
				flee = steeringBehaviour.steerForFlee(centerPos);
			}
			Vector3 wander = steeringBehaviour.steerForWander();
			// Separation is weighted 5, centering 4.5 and flee 2 against wander; flee applies only
			// within 3 units of centerPos.
			Vector3 steering = (wander + 5.0f * steer + 4.5f * moveToCenter + 2f * flee) * Time.deltaTime;
			steering.z = 0;
			// Blends with last frame's vector by optimazationFactor: a factor of 0.5 gives half
			// the new steering plus half the previous vector, which is then stored for the next
			// frame.
			steering = movement.optimazationFactor * steering + movement.optimazationFactor * movement.optimazationVector;

			movement.optimazationVector = steering;
			
			movement.direction = Vector3.Normalize(steering);
			
			// Speed is capped at maxSpeed a second.
			steering = TruncateLength(steering, movement.maxSpeed * Time.deltaTime );
			
			this.transform.position += steering;
		}
		else if (movement.moveType == MoveType.Rushing)
		{
			// The direction to the player is taken on the first Rushing frame and never
			// recomputed, so the rush is a straight line at rushSpeed.
			if (rushDirection == Vector3.zero)
			{
				rushDirection = Vector3.Normalize(player.transform.position - transform.position);
			}
			this.transform.position += rushDirection * rushSpeed * Time.deltaTime;
		}
	}
}
