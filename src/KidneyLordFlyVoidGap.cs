/*
 * A projectile whose anotherSpeed oscillates while p1 is true. Touching the player clears p1,
 * stops it, gives p2Attack the same attackFather, disables the collider and sends Transform to the
 * FSM.
 */
using UnityEngine;

public class KidneyLordFlyVoidGap : FlyObject
{

    public GameObject p2Attack;

    public float maxspeed = 2.0f;
    public float deltaspeed = 4f;

    private bool p1;

    void OnEnable()
    {
        GlobalSystemData.SetActiveRecursively(p2Attack, false);
        anotherSpeed = 0;
        p1 = true;
    }

    void FixedUpdate()
    {
        if (p1)
        {
            // Starting from 0 with deltaspeed 4 and maxspeed 2, the value passes 2 after about
            // half a second, flips, then takes about a second to pass -2. OnEnable does not reset
            // deltaspeed, so its sign carries over.
            anotherSpeed += deltaspeed * Time.deltaTime;

            if (anotherSpeed > maxspeed || anotherSpeed < -maxspeed)
            {
                deltaspeed = -deltaspeed;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            p1 = false;
            StopMoving();
            p2Attack.GetComponent<AttackProperty>().father = attackFather;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            GetComponent<PlayMakerFSM>().SendEvent("Transform");
        }
    }
}
