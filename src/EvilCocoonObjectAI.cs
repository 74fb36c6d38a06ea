/*
 * Drives a hanging cocoon enemy through its logic and mind state machines. Each frame it switches
 * between hang and ready based on a window on y and x. It also lowers its box collider while in
 * the attack state and raises it again in back. Update then runs the common range check and
 * DoAction. DoAction sends the mind state's explode request through Action_Cocoon, which wraps it
 * in the base class's pre- and follow-processing.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class EvilCocoonObjectAI : EnemyAI {
	
	public enum CocoonAction
	{
		Explode = 0,
	};

	bool colliderflag;
	public BoxCollider cocollider;
	
	public EvilCocoonObjectAI()
	{
	}
	
	void Start()
	{
		base.Start();
		cocollider = gameObject.GetComponent<BoxCollider>();
		counterMode = true;
		colliderflag = false;
	}
	
	void Update()
	{
		{
			base.Update();

			if (DeadCheck())
				return;

			// colliderflag makes the 8-unit drop happen once on entering attack. Without it the
			// center would sink 8 more every frame the state lasts, and the back branch only
			// undoes a single drop.
			if (logicFSM.ActiveStateName == "attack" && colliderflag == false) {
				cocollider.center = new Vector3 (cocollider.center.x, cocollider.center.y-8f, cocollider.center.z);
				colliderflag = true;
			}

			if (logicFSM.ActiveStateName == "back" && colliderflag == true) {
				cocollider.center = new Vector3 (cocollider.center.x, cocollider.center.y+8f, cocollider.center.z);
				colliderflag = false;
			}
			
			// hang and ready toggle each other through NextStep. hang sends it when y is strictly
			// between 2 and 15 and x is at most range2. ready sends it as soon as any of those
			// fails, e.g. y of 16.
			if (logicFSM.ActiveStateName == "hang") {
				if (y>2f && y<15f && x<=range2) {
					LogicFSMEvent("NextStep");
				}
			}
			else if (logicFSM.ActiveStateName == "ready") {
				if (y<=2f || y>15f || x>range2) {
					LogicFSMEvent("NextStep");
				}
			}
		}
		
		CommonRangeCheck();
		
		ActionChose();
		DoAction();
	}

	void ActionChose()
	{
	}
	
	void DoAction()
	{
		if(DoCommonActions())
			return;

		string mindState = mindFSM.ActiveStateName.Trim();
		if (mindState.Equals("explode")) {
			// The same y window gates the explode; outside it the mind machine is moved on with
			// NextStep instead of waiting.
			if(y>2f && y<15f) 
				Action_Cocoon(EvilCocoonObjectAI.CocoonAction.Explode, false, false, "Action", false, "Free", null, GetSkill("attack"));
			else
				MindFSMEvent("NextStep");
				
				
		}
		
	}
	
	public bool Action_Cocoon(EvilCocoonObjectAI.CocoonAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd)
	{
		bool result = false;
		if(!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent))
			return false;
		
		switch(action)
		{
		case CocoonAction.Explode:
		// Explode only fires from the logic ready state; otherwise result stays false and
		// ActionFollowProcess receives that failure.
		if(logicFSM.ActiveStateName == "ready") {
				
				LogicFSMEvent("MeleeAttack");
				result=true;
			}
			
			break;
		}
		
		ActionFollowProcess(result, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
		return result;
	}

	public override bool Defence (AttackProperty attpropety)
	{
		// Besides the common defence, Defence returns true for any attack while the logic state is
		// hang or ready.
		if (CommonDefence (attpropety))
			return true;
		else if (logicFSM.ActiveStateName == "hang" || logicFSM.ActiveStateName == "ready")
			return true;
		else
			return false;
	}
}
