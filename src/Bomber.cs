using UnityEngine;

/// <summary>
/// Adds nothing to UnitEnemy yet; both overrides only forward to the base.
/// </summary>
public class Bomber : UnitEnemy
{
	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
	}

	protected override void OnTriggerEnter(Collider other)
	{
		base.OnTriggerEnter(other);
	}
}
