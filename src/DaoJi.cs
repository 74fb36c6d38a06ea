using UnityEngine;

/// <summary>
/// Adds no behaviour beyond UnitEnemy.
/// </summary>
public class DaoJi : UnitEnemy {

	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	protected override void OnTriggerEnter(Collider other)
	{
		base.OnTriggerEnter(other);
	}	
}
