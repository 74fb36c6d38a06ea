/*
 * A UnitEnemy whose Update and trigger handler just pass through to the base class.
 */
using UnityEngine;

public class EvilKing : UnitEnemy
{
    #region MONO_BEHAVIOUR
    protected override void Update()
    {
        base.Update();
    }
    #endregion

    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
    }
}
