/*
 * On ground contact, the projectile shuts off its collider and attack and stops. It then starts
 * pattern 8 of the KidneyShotGroup_P2 under attackFather at its own x on the ground's top, and
 * disappears.
 */
using UnityEngine;

public class KidneyLordFlyWheelSword2 : FlyObject
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ground")
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            GlobalSystemData.SetActiveRecursively(attack, false);
            StopMoving();

            float Px = gameObject.transform.position.x;
            // Half the box height above the ground's centre gives its top surface; other must be a
            // BoxCollider or the cast throws.
            float Py = other.gameObject.transform.position.y + ((BoxCollider)other).size.y / 2;

            attackFather.GetComponentInChildren<KidneyShotGroup_P2>().StartShot(8, 0.03f, 5, Px, Py);

            disappear = true;
        }
    }
}
