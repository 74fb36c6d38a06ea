/*
 * Controls the movement of flying enemies. Floating, FloatToDirection and FleeFromTarget each
 * blend steering forces, cap and smooth the result, and store a per-frame offset in movement. The
 * next UpdateMove applies that offset through the CharacterController and then clears it. All
 * three helpers share the smoothing state optimazationVector. centerPosition, taken from the spawn
 * position in Start, is the anchor that Floating and FlyToTarget pull toward.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyingEnemyController : EnemyController
{
    [System.NonSerialized]
    public SteeringBehaviour steeringBehaviour;

    public List<Vector3> posList;

    public Vector3 centerPosition = Vector3.zero;
    public float optimazationFactor = 0.5f;
    public Vector3 optimazationVector = Vector3.zero;
    protected override void Start()
    {
        base.Start();
        centerPosition = transform.position;
        steeringBehaviour = GetComponent<SteeringBehaviour>();
        posList.Insert(0, centerPosition);
    }

    protected override void UpdateMove()
    {
        // Faces by movement.direction.x: a positive value gets one fixed rotation, and zero or
        // negative gets the other.
        if (movement.direction.x > 0)
        {
            transform.localRotation = new Quaternion(0, 180, 0, 0);
        }
        else
        {
            transform.localRotation = new Quaternion(0, 0, 0, 0);
        }
        
        // Pending one-frame offsets from the helpers are added to this frame's step from the
        // persistent speeds.
        Vector3 moveOffset = new Vector3(movement.horizontalOffset + movement.horizontalSpeed * Time.deltaTime,
                                           movement.verticalOffset + movement.verticalSpeed * Time.deltaTime,
                                           0);

        if(moveable)
		{
        	movement.collisionFlags = controller.Move(moveOffset);
		}
        // Offsets are cleared even when moveable is false, so a blocked frame's offset is dropped
        // rather than carried over.
        movement.horizontalOffset = 0;
        movement.verticalOffset = 0;
    }

    public void Floating(float followingWeight, float wanderWeight)
    {
        Vector3 followingForce = steeringBehaviour.steerForSeek(centerPosition);
        Vector3 wanderForce = steeringBehaviour.steerForWander();

        //计算轮子欲前进的方向
        float distance = Vector2.Distance(new Vector2(centerPosition.x, centerPosition.y), (Vector2)(new Vector3(transform.position.x, transform.position.y, 0)));
        Vector3 wantDirection = (wanderWeight * wanderForce + followingWeight * followingForce);
        wantDirection.z = 0;
        wantDirection = steeringBehaviour.TruncateLength(wantDirection,
                                                       movement.maxFloatingSpeed);
        // Smoothing runs before the deltaTime scaling, so optimazationVector is kept per second.
        // With factor 0.5, a capped (2,0,0) after a stored (4,0,0) gives (3,0,0).
        wantDirection = optimazationFactor * wantDirection +
                   optimazationFactor * optimazationVector;
        optimazationVector = wantDirection;

        wantDirection *= Time.deltaTime;
        movement.horizontalOffset = wantDirection.x;
        movement.verticalOffset = wantDirection.y;

    }
    public void FloatToDirection(Vector3 direction, float speed, float followingWeight, float wanderWeight)
    {
        Vector3 targetPos = direction.normalized *speed ;
        Vector3 wanderForce = steeringBehaviour.steerForWander();

        //计算轮子欲前进的方向
        float weight = wanderWeight + followingWeight;
        // This is a weighted average. wanderWeight 1 and followingWeight 3, with zero wander and a
        // target of (2,0,0), give (1.5,0,0).
        Vector3 wantDirection = (wanderWeight * wanderForce + followingWeight * targetPos)/weight;
        wantDirection.z = 0;
        wantDirection = steeringBehaviour.TruncateLength(wantDirection,
                                                       movement.maxFloatingSpeed);
        wantDirection = optimazationFactor * wantDirection +
                   optimazationFactor * optimazationVector;
        optimazationVector = wantDirection;

        wantDirection *= Time.deltaTime;
        movement.horizontalOffset = wantDirection.x;
        movement.verticalOffset = wantDirection.y;

    }
    public void FloatToDirection(float degree,float speed, float followingWeight, float wanderWeight)
    {
        float xOffset = movement.direction.x;
        // Keeps the current horizontal direction and climbs at the given angle. direction.x -1 at
        // 45 degrees gives (-1,1,0); a negative angle descends.
        Vector3 targetPos = new Vector3(xOffset, Mathf.Abs(xOffset) * Mathf.Tan(degree * Mathf.Deg2Rad), 0);
        FloatToDirection(targetPos, speed, followingWeight, wanderWeight);
    }
    public void FleeFromPlayer(float fleeWeight, float wanderWeight)
    {
        // Flees from DataManager's first player object.
        FleeFromTarget(fleeWeight, wanderWeight, DataManager.Instance.player.playerObject.transform.position);
    }

    public void FleeFromTarget(float fleeWeight, float wanderWeight, Vector3 targetPos)
    {
        Vector3 fleeForce = steeringBehaviour.steerForFlee(targetPos);
        Vector3 wanderForce = steeringBehaviour.steerForWander();

        //计算轮子欲前进的方向
        Vector3 wantDirection = (wanderWeight * wanderForce + fleeWeight * fleeForce);
        wantDirection.z = 0;
        // Capped at maxEvadeSpeed rather than maxFloatingSpeed.
        wantDirection = steeringBehaviour.TruncateLength(wantDirection,
                                                       movement.maxEvadeSpeed);
        wantDirection = optimazationFactor * wantDirection +
                   optimazationFactor * optimazationVector;
        optimazationVector = wantDirection;

        wantDirection *= Time.deltaTime;
        movement.horizontalOffset = wantDirection.x;
        movement.verticalOffset = wantDirection.y;

       
    }

    public void ClearWander()
    {
        // Zeroes the steering wander state so the next wander force starts from rest.
        steeringBehaviour.wanderVelocity = Vector3.zero;
        steeringBehaviour.wanderDirection = Vector3.zero;
        steeringBehaviour.wanderForce = Vector3.zero;

    }
    //apply new offset force
    public void ApplyOffset(float vOffset, float hOffSet)
    {
		// The vertical offset comes first, then the horizontal; both are consumed by the next
		// UpdateMove.
		movement.maxHSpeed = -1.0f;
        movement.verticalOffset = vOffset;
        movement.horizontalOffset = hOffSet;

    }

    //apply offset force of flying
    public void FlyToTarget()
    {
        Vector3 desiredOffset = 0.1f * gameObject.GetComponent<SteeringBehaviour>().
            steerForSeek(centerPosition, Vector3.zero);
        // Unlike the offsets, this adds to the persistent speeds, so repeated calls keep
        // accelerating toward centerPosition.
        movement.verticalSpeed += desiredOffset.y;
        movement.horizontalSpeed += desiredOffset.x;
    }

}
