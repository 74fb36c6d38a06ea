/*
 * Trap enemy that turns to face the player and dies when touched by the player or a player attack.
 * Awake finds the PlayMakerFSM named "LogicFSM", which Update and OnTriggerEnter both use. It does
 * not call the base Awake. Update does not call the base Update, and it only turns the enemy while
 * the FSM is in its "think" state.
 */
using UnityEngine;

//有跟踪位置并朝向的必要，单独编码

public class Chong : TrapEnemy {

	private Vector3	playerPosition;
	private Vector3	monsterPosition;

	protected override void Awake () {
		foreach (PlayMakerFSM fsm in this.GetComponents<PlayMakerFSM>()){
			if(fsm.FsmName.Equals("LogicFSM")){
				logicFSM = fsm;
				break;
			}
		}
		// Only the Enemy and Flying types are placed first in the enemy draw layer; the layer is
		// marked dirty so the new order is picked up.
		if(type == Enemy.EnemyType.Enemy || type == Enemy.EnemyType.Flying){
			ActLayer = GameObject.Find("DynamicLayerEnemy");
			gameObject.GetComponent<exLayer>().parent = ActLayer.GetComponent<exLayer>();
			ActLayer.GetComponent<exLayer>().InsertAt(0, gameObject.GetComponent<exLayer>());
			ActLayer.GetComponent<exLayer>().Dirty();
		}
	}

	protected override void Update () {
		if(logicFSM.ActiveStateName == "think"){
			monsterPosition = gameObject.transform.position;
			playerPosition = DataManager.Instance.player.playerObject.transform.position;
			
			float dis = playerPosition.x - monsterPosition.x;
			// A positive gap means the player is to the right, so the first fixed rotation is
			// used; otherwise the second one is, so each frame in "think" picks one of the two.
			if(dis > 0){
				transform.localRotation = new Quaternion(0,180,0,0);
			}else{
				transform.localRotation = new Quaternion(0,0,0,0);
			}
		}
	}
	
	protected override void OnTriggerEnter(Collider other){
		if(other.tag == "playerattack" || other.tag == "Player"){
			Debug.Log("A");
			logicFSM.SendEvent("DEAD");
		}
	}
}
