/*
 * Creates effect objects for a hero's equipped trinkets. itemIDs and trinketEffacts are parallel
 * lists: each equipped item that is on the whitelist and found in itemIDs clones the effect prefab
 * at the same index, and each TrinketEffact in the clone is parented under that hero's holder.
 * Nothing is created when itemIDs is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trinkets : MonoBehaviour {

	public List<int>			itemIDs;
	public List<GameObject>	trinketEffacts;
	public CurPlayer	player;
	public GameObject	HunTrinkets;
	public GameObject ShangTrinkets;
	
	void Awake () {

	}

	void Start () {
		if(itemIDs.Count > 0){
			// In Single mode, where one object holds both heroes, both get their effects, whatever
			// player is set to.
			if(GameMain.Instance.gameMode == GameMode.Single){
				CreateHun();
				CreateShang();
			}
			else if(player == CurPlayer.Hun){
				CreateHun();
			}
			else{
				CreateShang();
			}
		}
	}

	void CreateHun () {
		foreach(int equipID in DataManager.Instance.player.hunData.playerdata.playerEquipment){
			// Empty equipment slots hold values of zero or below and are skipped.
			if(equipID > 0){
				int itemID = ItemManager.Instance.GetItemInfo(equipID).itemID;
				if(GlobalSystemData.IsWhiteListItem(itemID)){
					// Items without a matching entry give -1 and make no effect.
					int index = itemIDs.IndexOf(itemID);
					if(index != -1){
						// The id is written on the prefab before cloning so the clone carries it,
						// because the clone's Start and OnEnable read itemID.
						trinketEffacts[index].GetComponent<TrinketEffact>().itemID = itemID;//IMPORTANT
						GameObject go = Instantiate(trinketEffacts[index], Vector3.zero, Quaternion.identity) as GameObject;
						// Every TrinketEffact in the clone's hierarchy, children included, is
						// bound to Hun.
						foreach(TrinketEffact _TrinketEffact in go.GetComponentsInChildren<TrinketEffact>()){
							_TrinketEffact.SetParent(HunTrinkets, CurPlayer.Hun);
						}
					}
				}
			}
		}
	}

	void CreateShang(){
		foreach(int equipID in DataManager.Instance.player.shangData.playerdata.playerEquipment){
			if(equipID > 0){
				int itemID = ItemManager.Instance.GetItemInfo(equipID).itemID;
				if(GlobalSystemData.IsWhiteListItem(itemID)){
					int index = itemIDs.IndexOf(itemID);
					if(index != -1){
						// The id goes on the prefab before Instantiate so the clone carries it
						// into its OnEnable.
						trinketEffacts[index].GetComponent<TrinketEffact>().itemID = itemID;//IMPORTANT
						GameObject go = Instantiate(trinketEffacts[index], Vector3.zero, Quaternion.identity) as GameObject;
						foreach(TrinketEffact _TrinketEffact in go.GetComponentsInChildren<TrinketEffact>()){
							_TrinketEffact.SetParent(ShangTrinkets, CurPlayer.Shang);
						}
					}
				}
			}
		}
	}

	void Update () {

	}
}
