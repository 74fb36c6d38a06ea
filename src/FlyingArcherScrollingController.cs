/*
 * Moves a flying archer relative to the scrolling camera. Each frame it reads its attack flags
 * from the logic FSM, then moves according to movement.moveType. Flying blends steering forces,
 * Falling and Evading switch the collider off, and Attacking travels with the camera.
 */
using UnityEngine;

public class FlyingArcherScrollingController : EnemyScrollingController {
    protected override void Update()
    {
        UpdataFSM();
        UpdateMove();
    }
    private void UpdataFSM()
    {
        atkable = logicFSM.FsmVariables.GetFsmBool("Atkable").Value;
        atkedable = logicFSM.FsmVariables.GetFsmBool("Atkedable").Value;


    }

    private void UpdateMove()
    {
        if (movement.moveType == MoveType.Flying)
        {
            // avoidPos is refreshed only here, so Evading flees from where the player was on the
            // last Flying frame.
            avoidPos = player.transform.position;
            centerPos = cameraController.cameraCenter.transform.position + new Vector3(movement.offsetToCenter, 0, 0);
            // Faces the player: heading +1 and one fixed rotation when the player is to the right,
            // and -1 with the other rotation otherwise.
            if (avoidPos.x > transform.position.x)
            {
                movement.heading = 1.0f;
                transform.localRotation = new Quaternion(0, 180, 0, 0);
            }
            else
            {
                movement.heading = -1.0f;
                transform.localRotation = new Quaternion(0, 0, 0, 0);
            }

            Vector3 steerForce = steeringBehaviour.steerForSeek(centerPos);
            Vector3 separationForce = steeringBehaviour.steerForSeparation("enemy");
            Vector3 fleeForce = steeringBehaviour.steerForFlee(avoidPos);
            
            // The flee force only counts while the player is within movement.space.
            if (Vector3.Distance(player.transform.position, transform.position) > movement.space)
            {

                fleeForce = Vector3.zero;
            }
            Vector3 wanderForce = steeringBehaviour.steerForWander();
            Vector3 desiredOffset = (wanderForce+ 30.0f*separationForce+3f * steerForce + 0.3f* fleeForce)* Time.deltaTime;
            
            desiredOffset.z = 0;
            desiredOffset = TruncateLength(desiredOffset, movement.maxSpeed * Time.deltaTime);


            // Blends this frame's offset with the previous one. With factor 0.5, a new (0.2,0,0)
            // after a stored (0.4,0,0) gives (0.3,0,0), which becomes the next stored value.
            desiredOffset = movement.optimazationFactor * desiredOffset + 
                        movement.optimazationFactor * movement.optimazationVector;
            movement.optimazationVector = desiredOffset;

            desiredOffset = CheckBounding(desiredOffset);
            transform.position += desiredOffset;
            movement.direction = Vector3.Normalize(desiredOffset);
        }
        else if (movement.moveType == MoveType.Falling)
        {
            gameObject.GetComponent<Collider>().enabled = false;
            // Adds half of gravity times deltaTime to the vertical speed each frame, then moves by
            // that speed.
            movement.verticalSpeed += 1/2.0f * movement.gravity * Time.deltaTime;

            transform.position += new Vector3(0, 1, 0) * (movement.verticalSpeed * Time.deltaTime);
        }
        else if (movement.moveType == MoveType.Evading)
        {
            gameObject.GetComponent<Collider>().enabled = false;
            Vector3 fleeForce = steeringBehaviour.steerForFlee(avoidPos);
            transform.position += Vector3.Normalize(fleeForce) * 4.0f * movement.maxSpeed * Time.deltaTime;
        }
        else if (movement.moveType == MoveType.Attacking)
        {
            // Drifts along +x at cameraController.speed.
            transform.position += new Vector3(1, 0, 0) * cameraController.speed * Time.deltaTime;
        }
    }
}
