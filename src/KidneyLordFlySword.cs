/*
 * A flying sword. A player attack registers a hit on it and, if it has not yet turned, turns it
 * toward the ground. Touching ground disables its collider and attack, stops it and sets
 * disappear.
 */
using UnityEngine;

public class KidneyLordFlySword : FlyObject
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "playerattack")
        {
            GetPlayerAttack(other);
            if (!rotateToGround)
                RotatedToGround();
        }

        if (other.tag == "ground")
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            GlobalSystemData.SetActiveRecursively(attack, false);
            StopMoving();
            disappear = true;
        }
    }
}
