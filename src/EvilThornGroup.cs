/*
 * Spawns thorn objects at fixed points for the boss after a delay. StartInitThorns records a count
 * and a delay, and Update counts the delay down. InitThorns then fills free point slots, either
 * from the resource pool or by instantiating the prefab. Each new thorn is placed into the enemy
 * layer and its attack owner is set to evilKing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EvilThornGroup : MonoBehaviour {
	
	public GameObject thornPrefeb;
	public GameObject[] thornPoints;
	public GameObject evilKing;
	
	public bool useResourceSystem = false;
	
	private GameObject[] thorns; 
	private EvilKingAI evilKingAI;
	
	
	private bool startInit;
	private float actionDelay;
	private int initAmount;
	
	void OnEnable()
	{
		startInit = false;
		// thorns has one slot per point, so a slot index is also the index of its spawn point.
		thorns = new GameObject[thornPoints.Length];
		evilKingAI = evilKing.GetComponent<EvilKingAI>();
	}
	
	void Update()
	{
		if (startInit)
		{
			actionDelay -= Time.deltaTime;
			// A delay of 0 fires on the next Update, since the countdown is then already below
			// 0.001.
			if (actionDelay < 0.001f)
			{
				InitThorns(initAmount);
				startInit = false;
			}
		}
	}
	
	public void StartInitThorns(int amount, float delay)
	{
		startInit = true;
		initAmount = amount;
		actionDelay = delay;
	}
	
	private void InitThorns(int amount)
	{
		List<int> soldiersNotExist = new List<int>();
		for (int i=0; i<thorns.Length; i++)
		{
			// A slot is free when it is empty or its thorn is inactive. Free slots are cut at
			// random down to amount, so 3 free with amount 2 keeps 2, while fewer free than amount
			// spawns only those.
			if ((thorns[i] == null) || (thorns[i] != null && !thorns[i].activeInHierarchy))
				soldiersNotExist.Add(i);
		}
		if (soldiersNotExist.Count > amount)
		{
			while (soldiersNotExist.Count > amount)
				soldiersNotExist.RemoveAt(UnityEngine.Random.Range(0,soldiersNotExist.Count));
		}
		
		GameObject enemyLayer = GameObject.Find("DynamicLayerEnemy");
		foreach(int slotNum in soldiersNotExist)
		{
			if (useResourceSystem == true)
			{
				thorns[slotNum] = ResourceManager.Instance.RequestResource(thornPrefeb.name);
				thorns[slotNum].transform.position = thornPoints[slotNum].transform.position;
				GlobalSystemData.SetActiveRecursively(thorns[slotNum], true);
			}
			else
				thorns[slotNum] = (GameObject)GameObject.Instantiate(thornPrefeb, thornPoints[slotNum].transform.position, new Quaternion());
			enemyLayer.GetComponent<exLayer>().InsertAt(0, thorns[slotNum].GetComponent<exLayer>());
			enemyLayer.GetComponent<exLayer>().Dirty();
			thorns[slotNum].transform.parent = enemyLayer.transform;
			thorns[slotNum].GetComponent<EvilKingThorn>().SetAtkFather(evilKing);
		}
	}


}
