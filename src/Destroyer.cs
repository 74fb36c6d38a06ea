/*
 * Enemy with two colliders that treat hits differently. Its own trigger passes buffs to
 * ResovleBuff while it is alive, and sends player and trap attacks to DestroyerDefence, which
 * plays the attack effect and never calls Attacked. A child DestroyerBody forwards those attacks
 * to DestroyerResovleAttack, which asks enemyAI.Defence and either plays the same effect or
 * applies the hit through Attacked. Both paths share one chain of guards.
 */
using UnityEngine;

public class Destroyer : UnitEnemy {

	protected override void Update () {
		base.Update();
	}

	protected override void OnTriggerEnter(Collider other){
		DestroyerResovleTriggerEnter(other);
	}

	//the body collider has only one function:debuff.
	public void DestroyerResovleTriggerEnter (Collider other){
		if(other.tag == "buff" && curHp > 0){
			ResovleBuff(other);
		}

		if(other.tag == "playerattack" || other.tag == "trapattack"){
			DestroyerDefence(other);
		}
	}

	//attackable
	public void DestroyerDefence(Collider other){
		AttackProperty attackProperty = other.GetComponent<AttackProperty>();
		// An attack spawned by this enemy is ignored, so it cannot hit itself.
		if(attackProperty.father == gameObject){
			return;
		}
		if(!attackProperty.inited){
			return;
		}
		if(curHp <= -HPdeadline){	//it seams unnecessary
			return;
		}
		// The "Atkedable" bool in the logic FSM gates every hit; while it is false the attack is
		// dropped without effect.
		bool atkedable = logicFSM.FsmVariables.GetFsmBool("Atkedable").Value;
		if(atkedable == true ){
			if(enableAI == true || testMode == true){
				// When blockAttack is set, the player's controller is flagged as blocked before
				// the effect plays.
				if(blockAttack == true){
					GameMain.Instance.player.GetComponent<PlatformerController>().attackBlock = true;
				}
                attackEffect(other.GetComponent<AttackProperty>(), false, true, other);
			}
		}
	}

	public void DestroyerResovleAttack (Collider other){
		AttackProperty attackProperty = other.GetComponent<AttackProperty>();
		if(attackProperty.father == gameObject){
			return;
		}
		if(!attackProperty.inited){
			return;
		}
		if(curHp <= -HPdeadline){	//it seams unnecessary
			return;
		}
		bool atkedable = logicFSM.FsmVariables.GetFsmBool("Atkedable").Value;
		if(atkedable == true ){
			if(enableAI == true || testMode == true){
				if(blockAttack == true){
					GameMain.Instance.player.GetComponent<PlatformerController>().attackBlock = true;
				}
				// Only this path can do damage: a failed defence calls Attacked and then clears
				// isCrit for the next hit.
				if(enemyAI.Defence(other.GetComponent<AttackProperty>()) == true){	//成功防御
					attackEffect(other.GetComponent<AttackProperty>(), false, true, other);
				}else{	//防御失败
					Attacked(other);
					isCrit = false;
				}


			}
		}
	}

}

/// <summary>
/// Sits on a child object and hands its attack hits to the Destroyer on its direct parent; it
/// throws if that parent has no Destroyer.
/// </summary>
public class DestroyerBody : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if(other.tag == "playerattack" || other.tag == "trapattack"){
			transform.parent.GetComponent<Destroyer>().DestroyerResovleAttack(other);
		}
	}
}
