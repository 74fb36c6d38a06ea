/*
 * A UnitEnemy whose Awake replaces the base one without calling it. It clears isInvincible and
 * hands each child AttackProperty object to GlobalSystemData.SetActive with false. It also caches
 * the "LogicFSM" FSM, EnemyController, CharacterController and EnemyAI. Finally it stops the
 * CharacterController from detecting collisions, so other bodies pass through it.
 */
using UnityEngine;

public class EvilCocoonObject : UnitEnemy
{
    #region MONO_BEHAVIOUR
    protected override void Awake()
    {
        isInvincible = false;

        AttackProperty[] atkProperties = GetComponentsInChildren<AttackProperty>();

        foreach (AttackProperty atkProperty in atkProperties)
        {
            GlobalSystemData.SetActive(atkProperty.gameObject, false);
        }

        PlayMakerFSM[] FSMs = GetComponents<PlayMakerFSM>();
        foreach (PlayMakerFSM fsm in FSMs)
        {
            if (fsm.FsmName.Equals("LogicFSM"))
            {
                logicFSM = fsm;
                break;
            }
        }

        enemyController = GetComponent<EnemyController>();
        controller = GetComponent<CharacterController>();
        enemyAI = GetComponent<EnemyAI>();

        GetComponent<CharacterController>().detectCollisions = false;

    }

    protected override void Update()
    {
        base.Update();

    }
    #endregion

    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
    }
}
