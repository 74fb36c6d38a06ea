using UnityEngine;

/// <summary>
/// One thorn of the Evil King's EvilThornGroup; its attack is credited to the boss.
/// </summary>
public class EvilKingThorn : MonoBehaviour {

	public GameObject attack;

	public void SetAtkFather(GameObject father)
	{
		attack.GetComponent<AttackProperty>().father = father;
	}
}
