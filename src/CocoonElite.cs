/*
 * Enemy with no behaviour of its own; Update and trigger entry only defer to UnitEnemy.
 */
using UnityEngine;

public class CocoonElite : UnitEnemy {
	
	protected override void Update () {
		base.Update();
	}

	protected override void OnTriggerEnter(Collider other){
		base.OnTriggerEnter(other);
	}
}
