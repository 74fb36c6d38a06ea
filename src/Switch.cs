/*
 * Keeps a PlayMaker FSM in step with a requested on/off value: switchstate holds the request,
 * Update nudges the FSM with NextStep until it matches, and currentState reads back the FSM's own
 * State. Attacks entering the trigger flip the request and advance the FSM at once.
 */
using UnityEngine;

public class Switch : InteractObject, Switchable
{
    public bool switchstate = false;
    public bool currentState = false;
    public bool turnonce = false;
	public bool enemyattack;
    public PlayMakerFSM fsm;
    void Awake()
    {

    }
    void Update()
    {
        // From the start state the FSM is sent straight to On or Off to match the request.
        if (fsm.ActiveStateName == "start")
        {
            if (switchstate)
                fsm.SendEvent("On");
            else
                fsm.SendEvent("Off");
        }
        if (switchstate)
        {
            if (fsm.ActiveStateName == "off")
            {
                fsm.SendEvent("NextStep");
            }
        }
        else
        {
            if (fsm.ActiveStateName == "on")
            {
                fsm.SendEvent("NextStep");
            }
        }
        currentState = fsm.FsmVariables.GetFsmBool("State").Value;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!enable)
            return;
        // Any state other than off or on counts as mid-transition, and hits arriving then are
        // dropped.
        if (fsm.ActiveStateName != "off" && fsm.ActiveStateName != "on") { return; }

        if (other.tag == "playerattack")
        {

            if (turnonce == true)
            {
                // With turnonce, the first player hit turns off this object's BoxCollider and
                // those of its children, so later hits stop registering on them.
                gameObject.GetComponent<BoxCollider>().enabled = false;
                BoxCollider[] colliders;
                colliders = gameObject.GetComponentsInChildren<BoxCollider>();
                for (int i = 0; i < colliders.Length; i++)
                {
                    colliders[i].enabled = false;
                }
            }
            fsm.SendEvent("NextStep");
            switchstate = !switchstate;
            attackEffect(other.GetComponent<AttackProperty>());
        }
        else if (other.tag == "enemyattack" && enemyattack)
        {
            fsm.SendEvent("NextStep");
            switchstate = !switchstate;
            EnemyAttackEffect(other.GetComponent<AttackProperty>());
        }
    }


    public bool getSwitchState()
    {
        return currentState;
    }
    public void setSwitchState(bool state)
    {
        switchstate = state;
    }
}
