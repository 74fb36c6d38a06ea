/*
 * While the FSM is in "mid", a player entering or staying in the trigger disables the box collider
 * and sends Option 1, so the trap springs once.
 */
using UnityEngine;

public class KidneyLordVoidTrap : FloatObject
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && fsm.ActiveStateName.Equals("mid"))
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            fsm.SendEvent("Option 1");
        }
    }

    /// <summary>
    /// The stay handler catches a player who was already inside when the state became "mid".
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" && fsm.ActiveStateName.Equals("mid"))
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            fsm.SendEvent("Option 1");
        }
        
    }
}
