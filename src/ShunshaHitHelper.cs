/*
 * Counts qualifying enemy hits while the object is enabled. When it is disabled, it calls
 * ChangeKillingforce with kfcost on the player if the count went past hitcount, so with hitcount 2
 * it takes three hits.
 */
using UnityEngine;

public class ShunshaHitHelper : MonoBehaviour {
public int kfcost;
	public int hitcount=2;
		private int count;
	// Use this for initialization
	void Awake () {
	
	}

	void Start () {
	
	}
	void Update () {
	
	}
	void OnEnable()
	{
		count=0;
	}
	void OnDisable()
	{
		if(count>hitcount)
		{
			DataManager.Instance.player.ChangeKillingforce(kfcost,CurPlayer.Hun,false);
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "enemy")
         {
			Enemy enemy = other.gameObject.GetComponent<Enemy>();
			if (enemy == null)
				return;


			// Skips enemies past their HP deadline or lacking an Atkedable variable.
			if (enemy.curHp <= -enemy.HPdeadline)
				return;
			if (enemy.logicFSM==null)
			{
				return;
			}
			if (enemy.logicFSM.FsmVariables.GetFsmBool("Atkedable")==null)
			{
				return;
			}
			bool atkable=enemy.logicFSM.FsmVariables.GetFsmBool("Atkedable").Value;
			
			if(atkable)
			{
				if (enemy.enableAI || enemy.testMode)
					count++;
			}
			
			 
		 }
	}
}
