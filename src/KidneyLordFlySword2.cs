/*
 * On touching ground, the object sends "Next" to its PlayMaker FSM, then turns off its box
 * collider and attack and stops moving.
 */
using UnityEngine;

public class KidneyLordFlySword2 : FlyObject {
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ground")
        {
            gameObject.GetComponent<PlayMakerFSM>().SendEvent("Next");

            gameObject.GetComponent<BoxCollider>().enabled = false;
            GlobalSystemData.SetActiveRecursively(attack, false);
            StopMoving();
        }
    }
}
