/*
 * On touching ground, the object disables its box collider and attack, stops moving and sets
 * disappear.
 */
using UnityEngine;

public class KidneyLordSwordCycle : FlyObject
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ground")
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            GlobalSystemData.SetActiveRecursively(attack, false);
            StopMoving();
            disappear = true;
        }
    }
}
