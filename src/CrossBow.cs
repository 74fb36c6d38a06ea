/*
 * Trap enemy with no behaviour of its own; Update only defers to TrapEnemy.
 */
using UnityEngine;

public class CrossBow : TrapEnemy {

	protected override void Update () {
		base.Update();
	}
}
