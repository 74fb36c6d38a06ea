using UnityEngine;

/// <summary>
/// Adds no behaviour; all logic comes from UnitEnemy.
/// </summary>
public class Archer : UnitEnemy {
	// Use this for initialization
	public Archer () {}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	protected override void OnTriggerEnter (Collider other)
	{
		base.OnTriggerEnter (other);
	}

}
