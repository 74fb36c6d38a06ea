/*
 * When a player attack hits, the collider is disabled first, so the hit registers once; then the
 * attack is taken and Attacked is sent.
 */
using UnityEngine;

public class KidneyLordVoidGap : FloatObject
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "playerattack")//被攻击
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            GetPlayerAttack(other);
            fsm.SendEvent("Attacked");
        }
    }
}
