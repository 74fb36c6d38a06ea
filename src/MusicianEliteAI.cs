/*
 * Elite musician boss AI with the same cycle as the plain one. Play mode holds back the base AI
 * until the enemy's AI is enabled. Mind states "check summon" and "check life" are answered with
 * Option events, currentPhase is copied to the logic FSM, and "shield", "summon" and "wave" are
 * carried out. It differs in two ways: play mode is forced from any logic state, and successive
 * waves alternate between two buff objects, starting with buff1.
 */
using UnityEngine;

public class MusicianEliteAI : EnemyAI {
    
    /// <summary>
    /// Upper bounds of the 75%, 50% and 25% health bands.
    /// </summary>
    private float phase1 = 0.75f;
    private float phase2 = 0.5f;
    private float phase3 = 0.25f;
    /// <summary>
    /// Lowest health band already used: 3 at start, then down to 0; it never rises again, so no
    /// band repeats.
    /// </summary>
    private int step;
    /// <summary>
    /// Chooses the next wave buff: true means buff1. It flips after each wave.
    /// </summary>
    private bool buffTag;
    public bool playmode=false;
    public GameObject buff1;
    public GameObject buff2;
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
        buffTag = true;
        shielded = false;
        summoner = GetComponent<Summoner>();
    }
    void Update()
    {
        if (shielded)
        {
            shieldtimer += Time.deltaTime;
            // When the shield time runs out, both the shield and phase 2 end together.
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
            // PlayMode is sent on every frame until the logic FSM reports "playmode", whatever
            // state it was in.
            if (!logicFSM.ActiveStateName.Equals("playmode"))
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
            // For example, 400 of 1000 HP gives 0.4. In phase 1 with step 3, the first band fails
            // on 0.4 >= 0.5 and the second matches, so Option 1 follows with step 1; the 75% band
            // can no longer fire.
            float hpRate = ((float)enemy.curHp / (float)enemy.MaxHp);

            // Outside phase 1 no band is checked and Option 2 follows.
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
        // Keeps the logic FSM's "Phase" integer equal to currentPhase on every frame where the AI
        // runs.
        logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
        if (actionName.Equals("shield"))
        {

            Action_Musician(MusicianAction.Shield, false, false, "NextStep", false, "NextStep", null, null);
            shieldtimer = 0;
            // Set after the action call whatever it returned, so Defence blocks from this frame
            // on.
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

            // Without a ready wave skill, no buff is made but NextStep is still sent below.
            if (GetSkill("wave").ready())
            {
                GetSkill("wave").cast();
                GameObject target = null;
                // The first wave makes buff1, the second buff2, the third buff1, and so on.
                if(buffTag)
                {
                    target = CreateGameObject(buff1, gameObject.transform.position, new Quaternion());
                    buffTag = !buffTag;
                }
                else
                {
                    target =CreateGameObject(buff2, gameObject.transform.position, new Quaternion());
                    buffTag = !buffTag;
                }
             
                // Parented so the buff moves with the elite musician.
                target.transform.parent = gameObject.transform;

            }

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
        // The shield blocks every attack that CommonDefence did not already handle.
        if (shielded)
        {
            return true;
        }
        return false;
    }
}
