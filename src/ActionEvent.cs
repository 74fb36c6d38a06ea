/*
 * Drives one enemy object: toggles its BoxCollider for invulnerability, teleports it behind the
 * player, and switches its indexed attack-box objects on and off.
 */
using UnityEngine;

public class ActionEvent : MonoBehaviour {
	public GameObject enemy;
	public GameObject[] AttackBox;
	void Awake()
	{
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void God(bool isgod)
	{
		enemy.GetComponent <BoxCollider>().enabled = !isgod;
	}

	public void Attack(int num)
	{
	}
	public void MoveToPlayerBack()
	{
		GameObject player = DataManager.Instance.player.playerObject;
		Vector3 dir = player.GetComponent<PlatformerController> ().movement.direction;
		// A player facing +x has its back toward -x, so the enemy lands 1.5 units behind the
		// player, raised 0.1, at fixed depth 2.9, and then takes the player's facing.
		if (dir.x > 0) 
		{
			enemy.transform.position = new Vector3 (player.transform.position.x - 1.5f, player.transform.position.y + 0.1f, 2.9f);
		}
		else 
		{
			enemy.transform.position = new Vector3 (player.transform.position.x + 1.5f, player.transform.position.y + 0.1f, 2.9f);
		}
		enemy.GetComponent <EnemyController>().movement.direction = dir;
	}
	public void StartAtt(int num)
	{
		if(AttackBox[num])
			GlobalSystemData.SetActive(AttackBox[num],true);
	}
	public void EndAtt(int num)
	{
		if(AttackBox[num])
			GlobalSystemData.SetActive(AttackBox[num],false);
	}

	public void EndAllAtt()
	{
		foreach (GameObject tem in AttackBox) {
			GlobalSystemData.SetActive(tem,false);
		}
	}
}
