/*
 * Floating enemy that dies on the first player attack landing while it is alive and its FSM flag
 * Atkedable is true.
 */
using UnityEngine;

public class KongMingDeng : FloatEnemy {
    protected override void OnTriggerEnter(Collider other)
    {
        if (other.tag == "playerattack" && !dead && logicFSM.FsmVariables.GetFsmBool("Atkedable").Value)
        {
            dead = true;
            DisableAttack();
            logicFSM.SendEvent("Dead");
        }
    }

    
}
