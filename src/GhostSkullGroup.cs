/*
 * Manages a fixed set of skull spawn points for a boss: StartInitSkulls arms a delayed spawn,
 * Update counts it down, and InitSkulls fills a random subset of empty slots, registering each
 * skull in the enemy layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostSkullGroup : MonoBehaviour {
	public GameObject skullPrefeb;
	public GameObject[] skullPoints;
	public GameObject ladyHong;
	private GameObject[] skulls;
	private LadyHongAI ladyHongAI;
	private bool startInit = false;
	private float actionDelay = 0;
	private int initAmount;
	
	void OnEnable () {
		startInit = false;
		// Each enable gives a fresh array the same size as skullPoints, so slot i always matches
		// spawn point i.
		skulls = new GameObject[skullPoints.Length];
		ladyHongAI = ladyHong.GetComponent<LadyHongAI> ();
	}
	
	void Update () {
		if(startInit) {
			actionDelay -= Time.deltaTime;
			// Fires once the countdown is effectively zero; then startInit is cleared so it runs
			// once per StartInitSkulls.
			if(actionDelay < 0.001f) {
				InitSkulls(initAmount);
				startInit = false;
			}
		}
	}
	
	public void StartInitSkulls (int amount, float delay) {
		startInit = true;
		initAmount = amount;
		actionDelay = delay;
	}
	
	private void InitSkulls (int amount) {
		List<int> emptyList = new List<int>();
		for(int i = 0;i < skulls.Length;i ++) {
			if(skulls[i] == null) {
				emptyList.Add(i);
			}
		}
		// Random slots are dropped until at most amount remain. Example: 5 empty slots with amount
		// 2 leaves 2; with amount 7, all 5 are filled.
		if(emptyList.Count > amount) {
			while(emptyList.Count > amount) {
				emptyList.RemoveAt(Random.Range(0, emptyList.Count));
			}
		}
		GameObject eneLayerObj = GameObject.Find("DynamicLayerEnemy");
		foreach (int index in emptyList) {
			skulls[index] = (GameObject) Instantiate(skullPrefeb, skullPoints[index].transform.position, new Quaternion());
			// Each new skull is inserted at the front of the enemy layer, and the layer is marked
			// dirty.
			eneLayerObj.GetComponent<exLayer>().InsertAt(0, skulls[index].GetComponent<exLayer>());
			eneLayerObj.GetComponent<exLayer>().Dirty();
			skulls[index].transform.parent = eneLayerObj.transform;
			skulls[index].GetComponent<GhostSkullCell>().SetAtkFather(ladyHong);
		}
	}
	
	public void clearSkull () {
		for(int i = 0;i < skulls.Length;i ++) {
			if(skulls[i] != null) {
				skulls[i].GetComponent<GhostSkullCell>().SelfDestroy();
			}
		}
	}
}
