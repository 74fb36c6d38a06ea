/*
 * Keeps FlyingEnemy's update and trigger handling unchanged by forwarding both to the base.
 */
using UnityEngine;

public class FlyingArcher : FlyingEnemy {
    protected override void Update()
    {
        base.Update();
    }
    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
    }
}
