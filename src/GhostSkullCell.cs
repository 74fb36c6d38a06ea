using UnityEngine;

/// <summary>
/// One skull of Lady Hong's GhostSkullGroup; its attack is credited to the boss, and the group
/// removes it when the boss dies.
/// </summary>
public class GhostSkullCell : MonoBehaviour {

	public GameObject attack;

	public void SetAtkFather(GameObject father)
	{
		attack.GetComponent<AttackProperty>().father = father;
	}

	public void SelfDestroy()
	{
		Destroy(gameObject);
	}
}
