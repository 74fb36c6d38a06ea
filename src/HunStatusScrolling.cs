/*
 * Scrolling-stage hit receiver: while isGod is false, an enemyattack trigger subtracts its
 * minPower, truncated to int, straight from Hun's cur_hp and adds it to the level damage tally.
 */
using UnityEngine;

public class HunStatusScrolling : MonoBehaviour 
{
	public bool isGod = false;
	public PlayMakerFSM fsm;
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "enemyattack" && !isGod)
		{
			Attacked(other);
		}
		if(other.tag == "wall2" && !isGod)
		{
		}
	}
	
	void Attacked(Collider other)
	{
		AttackProperty attackProperty = other.GetComponent<AttackProperty>();
		float temp = attackProperty.minPower;
		float tempRatioATK = 1;
		int damage = (int)(temp*tempRatioATK);
		DataManager.Instance.player.hunData.playerdata.cur_hp -= damage;
		LevelManager.Instance.tempGrade.damage += damage; 
	}
}
