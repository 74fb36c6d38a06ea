/*
 * Enemy with no behaviour of its own; Awake and Update only defer to UnitEnemy.
 */
using UnityEngine;

public class Butcher : UnitEnemy {

	protected override void Awake () {
        base.Awake();
	}

	protected override void Update () {
        base.Update();
	}
}
