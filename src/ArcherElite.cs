using UnityEngine;

/// <summary>
/// Adds no behaviour; all logic comes from UnitEnemy.
/// </summary>
public class ArcherElite : UnitEnemy 
{

	// Use this for initialization
	public ArcherElite () {}
	
	// Update is called once per frame
	protected override void Update () 
	{
			base.Update ();
	}

	protected override void OnTriggerEnter (Collider other)
	{
		base.OnTriggerEnter (other);
	}

}
