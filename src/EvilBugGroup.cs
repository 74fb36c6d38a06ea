/*
 * Spawns bugs at fixed points after a delay. StartInitBugs arms a countdown, and when it expires
 * Update calls InitBugs once, which fills up to the requested number of empty or inactive slots
 * chosen at random. Bugs come from the resource pool or from Instantiate and are placed under the
 * DynamicLayerEnemy layer. ClearBugs sends "Dead" to the active ones. The slot array is rebuilt on
 * enable, so references from before are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvilBugGroup : MonoBehaviour {
	
	public GameObject bugPrefeb;
	public GameObject[] bugPoints;
	public GameObject evilKing;
	public bool useResourceSystem = false;
	private GameObject[] bugs;
	private EvilKingAI evilKingAI;
	private bool startInit = false;
	private float actionDelay = 0f;
	private int initAmount = 0;
	
	void OnEnable()
	{
		startInit = false;
		bugs = new GameObject[bugPoints.Length];
        evilKingAI = evilKing.GetComponent<EvilKingAI>();
	}

	// Update is called once per frame
	void Update () {
		if(startInit)
		{
			actionDelay -= Time.deltaTime;
			// The threshold also fires when the delay passed was zero or negative.
			if(actionDelay < 0.001f)
			{
				InitBugs(initAmount);
				startInit = false;
			}
		}
	}
	
	public void StartInitBugs(int amount, float delay)
	{
		startInit = true;
		initAmount = amount;
		actionDelay = delay;
	}
	
	void InitBugs(int amount)
	{
		List<int> notActiveBugPoints = new List<int>();
		for(int i=0;i<bugs.Length;++i)
		{
			if(!bugs[i] || (bugs[i] && !bugs[i].activeInHierarchy))
			{
				notActiveBugPoints.Add(i);
			}
		}
		// Example: with 5 free slots and amount 3, two random slots are removed and 3 bugs spawn;
		// with fewer free slots than amount, only those slots are filled.
		if(notActiveBugPoints.Count > amount)
		{
			while(notActiveBugPoints.Count > amount)
			{
				notActiveBugPoints.RemoveAt(Random.Range(0,notActiveBugPoints.Count));
			}
		}
		GameObject enemyLayer = GameObject.Find("DynamicLayerEnemy");
		foreach(int idx in notActiveBugPoints)
		{
			if(useResourceSystem)
			{
				bugs[idx] = ResourceManager.Instance.RequestResource(bugPrefeb.name);
				bugs[idx].transform.position = bugPoints[idx].transform.position;
				GlobalSystemData.SetActiveRecursively(bugs[idx],true);
			}
			else
			{
				bugs[idx] = Instantiate(bugPrefeb, bugPoints[idx].transform.position,new Quaternion()) as GameObject;
			}
			// Each bug's layer is inserted at the front of the enemy layer, which is then marked
			// dirty before the bug is reparented under it.
			enemyLayer.GetComponent<exLayer>().InsertAt(0,bugs[idx].GetComponent<exLayer>());
			enemyLayer.GetComponent<exLayer>().Dirty();
			bugs[idx].transform.parent = enemyLayer.transform;
		}
	}
	
	public void ClearBugs()
	{
		for(int i=0;i<bugs.Length;++i)
		{
			if(bugs[i] && bugs[i].activeInHierarchy)
			{
				bugs[i].GetComponent<PlayMakerFSM>().SendEvent("Dead");
			}
		}
	}
}
