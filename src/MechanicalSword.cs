/*
 * Enemy with no own logic; both overrides simply call UnitEnemy's.
 */
using UnityEngine;

public class MechanicalSword : UnitEnemy {
    protected override void Update()
    {
        base.Update();

    }

    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
    }

    
}
