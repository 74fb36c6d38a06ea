/*
 * Boss AI with an idle play mode, a timed shield, summons and a buff wave, driven by the mind
 * FSM's current state. While playmode is set the base AI does not run, and enabling the enemy's AI
 * ends play mode with a "Stand" event. In normal play each Update answers "check summon" and
 * "check life" with Option events, copies currentPhase into the logic FSM's "Phase" variable, and
 * performs the shield, summon or wave step. Crossing the health bands sets currentPhase to 2; only
 * the shield timer sets it back to 1.
 */
using UnityEngine;

public class MusicianAI : EnemyAI {
    
    /// <summary>
    /// Health fractions that bound the three bands checked in "check life".
    /// </summary>
    private float phase1 = 0.75f;
    private float phase2 = 0.5f;
    private float phase3 = 0.25f;
    /// <summary>
    /// Marks the lowest band already used: 3 means none, then 2, 1 and 0 after the 75%, 50% and 25%
    /// bands. It only decreases, so each band fires at most once.
    /// </summary>
    private int step;
    public bool playmode=false;
    public GameObject buff;
    private Summoner summoner;
    public float shieldTime = 5f;
    private float shieldtimer;
    private bool shielded;
    // Use this for initialization
    void Start()
    {
        base.Start();
        step = 3;
        currentPhase = 1;
        shielded = false;
        summoner = GetComponent<Summoner>();
    }
    void Update()
    {
        if (shielded)
        {
            shieldtimer += Time.deltaTime;
            // The end of the shield is the only place where the phase returns to 1.
            if (shieldtimer > shieldTime)
            {
                currentPhase = 1;
                shielded = false;
            }

        }
        if (enemy.enableAI && playmode)
        {
            playmode = false;
            LogicFSMEvent("Stand");
        }
        if (playmode)
        {
            // Sends PlayMode only from "ground stand", then skips all other AI this frame, the
            // base update included.
            if (logicFSM.ActiveStateName.Equals("ground stand"))
            {
                LogicFSMEvent("PlayMode");
            }
            
            return;
        }
            
        base.Update();
        if (DeadCheck())
        {
            return;
        }
        string actionName = mindFSM.ActiveStateName.Trim();

        if (actionName.Equals("check summon"))
        {
            if (GetSkill("summon").ready())
            {
                MindFSMEvent("Option 1");
            }
            else
            {
                MindFSMEvent("Option 2");
            }
        }
        if (actionName.Equals("check life"))
        {
            // For example, 600 of 1000 HP gives 0.6, in the 50–75% band with step 3, so Option 1
            // follows, with phase 2 and step 2. A later check at 0.55 matches nothing and gives
            // Option 2. A drop straight from 0.8 to 0.2 hits the last band and skips the middle
            // ones.
            float hpRate = ((float)enemy.curHp / (float)enemy.MaxHp);

            // The bands are checked only in phase 1; in phase 2 the answer is Option 2.
            if (currentPhase == 1)
            {
                if (hpRate < phase1 && hpRate >= phase2 && step > 2)
                {
                    MindFSMEvent("Option 1");
                    currentPhase = 2;
                    step = 2;
                }
                else if (hpRate < phase2 && hpRate >= phase3 && step > 1)
                {
                    MindFSMEvent("Option 1");
                    currentPhase = 2;
                    step = 1;
                }
                else if (hpRate < phase3 && step > 0)
                {
                    MindFSMEvent("Option 1");
                    currentPhase = 2;
                    step = 0;
                }
                else
                {
                    MindFSMEvent("Option 2");
                }
            }
            else
            {
                MindFSMEvent("Option 2");
            }

        }
        // Written on every frame that gets past play mode and the death check, so the logic FSM
        // sees phase changes from check life and from shield expiry.
        logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
        if (actionName.Equals("shield"))
        {
            Action_Musician(MusicianAction.Shield, false, false, "NextStep", false, "NextStep",null,null);
            // The timer restarts and the shield counts as up whatever Action_Musician returned.
            shieldtimer = 0;
            shielded = true;
        }
        if (actionName.Equals("summon"))
        {
            GetSkill("summon").cast();
            summoner.Summon();
            MindFSMEvent("NextStep");
        }
        if (actionName.Equals("wave"))
        {

            if (GetSkill("wave").ready())
            {
                GetSkill("wave").cast();
                GameObject target=CreateGameObject(buff, gameObject.transform.position, new Quaternion());
                // Parented so the buff follows the musician.
                target.transform.parent = gameObject.transform;

            }
            // NextStep is sent even when the wave skill is not ready.
            MindFSMEvent("NextStep");

        }
    }
    public enum MusicianAction 
    {
        Shield
    }
    public bool Action_Musician(MusicianAction action, bool turnToPlayer, bool forceTurn,
        string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd)
    {
        bool ret = false;
        if (!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent))
            return false;
        switch (action)
        {
            case MusicianAction.Shield:
                LogicFSMEvent("ProtectShield");
                ret = true;
                break;
        }
        ActionFollowProcess(ret, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
        return ret;
    }
    public override bool Defence(AttackProperty attpropety)
    {
        if (CommonDefence(attpropety))
        {
            return true;
        }
        // While the shield is up, every attack that CommonDefence did not handle is blocked.
        if (shielded)
        {
            return true;
        }
        return false;
    }
}
