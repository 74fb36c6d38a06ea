/*
 * Forwards Update and trigger handling to UnitEnemy without changes.
 */
using UnityEngine;

public class GhostKillerCaptain : UnitEnemy {

	protected override void Update()
	{
		base.Update();
	}

	protected override void OnTriggerEnter(Collider other) 
	{
		base.OnTriggerEnter(other);
	}
}
