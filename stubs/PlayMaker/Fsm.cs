// Stand-in for PlayMaker's Fsm and FsmState: named states holding actions, transitions by event name,
// global transitions, FINISHED when a state's actions are done. Built in code (see AddState).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>On the event, go to the state.</summary>
	public class FsmTransition
	{
		string eventName;
		string toState;

		FsmTransition() { }
		internal FsmTransition(string eventName, string toState) { this.eventName = eventName; this.toState = toState; }

		internal static string Find(List<FsmTransition> list, string eventName)
		{
			foreach (FsmTransition t in list) if (t.eventName == eventName) return t.toState;
			return null;
		}
	}

	public class FsmState
	{
		string name = "";
		FsmStateAction[] actions = new FsmStateAction[0];
		List<FsmTransition> transitions = new List<FsmTransition>();
		[NonSerialized] Fsm fsm;

		FsmState() { }
		internal FsmState(string name, FsmStateAction[] actions)
		{
			this.name = name;
			this.actions = actions ?? new FsmStateAction[0];
		}

		public string Name { get { return name; } }
		public FsmStateAction[] Actions { get { return actions; } }
		internal List<FsmTransition> Transitions { get { return transitions; } }

		internal void Link(Fsm owner)
		{
			fsm = owner;
			foreach (FsmStateAction a in actions) if (a != null) a.Link(owner, this);
		}
	}

	public class Fsm
	{
		const int MaxLoops = 1000;
		enum Phase { Enter, Update, FixedUpdate, LateUpdate, Exit }

		string name = "FSM";
		string startState;
		List<FsmState> states = new List<FsmState>();
		// Taken from any state.
		List<FsmTransition> globalTransitions = new List<FsmTransition>();
		FsmVariables variables = new FsmVariables();

		// Runtime: a copy made by Instantiate starts afresh and is re-linked by its PlayMakerFSM.
		[NonSerialized] PlayMakerFSM owner;
		[NonSerialized] FsmState activeState;
		[NonSerialized] bool started;
		[NonSerialized] bool finishedSent;
		[NonSerialized] int running;
		[NonSerialized] FsmState pending;

		public string Name { get { return name; } set { name = value; } }
		/// <summary>The PlayMakerFSM component running this FSM.</summary>
		public MonoBehaviour Owner { get { return owner; } }
		public GameObject GameObject { get { return owner == null ? null : owner.gameObject; } }
		public FsmVariables Variables { get { return variables; } }
		public string ActiveStateName { get { return activeState == null ? "" : activeState.Name; } }

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			// No setting at all (an action built in code without the editor's defaults) means the owner.
			if (ownerDefault == null || ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner) return GameObject;
			return ownerDefault.GameObject == null ? null : ownerDefault.GameObject.Value;
		}

		// ---- building (the graphs are editor data: the host and tests make them here) ---------------
		/// <summary>Adds a state whose actions run in the given order.</summary>
		public FsmState AddState(string stateName, params FsmStateAction[] actions)
		{
			FsmState s = new FsmState(stateName, actions);
			states.Add(s);
			if (startState == null) startState = stateName;
			s.Link(this);
			return s;
		}
		/// <summary>In state fromState, the event eventName leads to toState.</summary>
		public void AddTransition(string fromState, string eventName, string toState)
		{
			FsmState s = GetState(fromState);
			if (s == null) { Debug.LogError("FSM " + name + " has no state " + fromState); return; }
			s.Transitions.Add(new FsmTransition(eventName, toState));
		}
		/// <summary>From any state, the event eventName leads to toState.</summary>
		public void AddGlobalTransition(string eventName, string toState) { globalTransitions.Add(new FsmTransition(eventName, toState)); }

		public FsmState GetState(string stateName)
		{
			foreach (FsmState s in states) if (s.Name == stateName) return s;
			return null;
		}

		internal void Init(PlayMakerFSM component)
		{
			owner = component;
			foreach (FsmState s in states) s.Link(this);
		}

		// ---- running --------------------------------------------------------------------------------
		internal void Start()
		{
			if (started) return;
			started = true;
			foreach (FsmState s in states)
				foreach (FsmStateAction a in s.Actions)
					if (a != null && !a.awoken) { a.awoken = true; a.Awake(); }
			FsmState first = startState == null ? null : GetState(startState);
			if (first != null) SwitchTo(first);
		}

		/// <summary>Sends the event: the active state's transition for it, else a global one, is taken.
		/// Raised by an action, the switch happens when that action returns. Ignored when nothing leads
		/// from the active state on it, or while the component is disabled or its object inactive. An FSM
		/// not started yet is started first (its start state entered), as when sent before its Start.</summary>
		public void Event(FsmEvent fsmEvent) { if (fsmEvent != null) Event(fsmEvent.Name); }
		public void Event(string eventName)
		{
			if (string.IsNullOrEmpty(eventName)) return;
			if (owner != null && !owner.isActiveAndEnabled) return;
			if (!started) Start();
			Go(Target(eventName));
		}

		/// <summary>Goes to the named state directly, as a transition would.</summary>
		public void SetState(string stateName)
		{
			FsmState s = GetState(stateName);
			if (s == null) { Debug.LogError("FSM " + name + " has no state " + stateName); return; }
			if (!started) Start();
			Go(s);
		}

		FsmState Target(string eventName)
		{
			string to = activeState == null ? null : FsmTransition.Find(activeState.Transitions, eventName);
			if (to == null) to = FsmTransition.Find(globalTransitions, eventName);
			return to == null ? null : GetState(to);
		}

		void Go(FsmState target)
		{
			if (target == null) return;
			if (running > 0) { if (pending == null) pending = target; return; }
			SwitchTo(target);
		}

		void SwitchTo(FsmState target)
		{
			for (int loops = 0; target != null; loops++)
			{
				if (loops >= MaxLoops)
				{
					Debug.LogError("FSM " + name + ": loop count exceeded " + MaxLoops + " at state " + target.Name);
					return;
				}
				if (activeState != null)
					foreach (FsmStateAction a in activeState.Actions)
						if (a != null && a.Enabled) Run(a, Phase.Exit);
				target = Enter(target);
			}
		}

		// Enters the state; answers the state an action's event or FINISHED leads to, or null.
		FsmState Enter(FsmState s)
		{
			activeState = s;
			finishedSent = false;
			foreach (FsmStateAction a in s.Actions) if (a != null) a.Finished = false;
			foreach (FsmStateAction a in s.Actions)
			{
				if (a == null || !a.Enabled) continue;
				FsmState next = Run(a, Phase.Enter);
				if (next != null) return next;
			}
			return WhenFinished();
		}

		internal void Update() { Tick(Phase.Update); }
		internal void FixedUpdate() { Tick(Phase.FixedUpdate); }
		internal void LateUpdate() { Tick(Phase.LateUpdate); }

		void Tick(Phase phase)
		{
			if (!started || activeState == null) return;
			FsmState s = activeState;
			foreach (FsmStateAction a in s.Actions)
			{
				if (a == null || !a.Enabled || a.Finished) continue;
				FsmState next = Run(a, phase);
				if (next != null) { SwitchTo(next); return; }
			}
			SwitchTo(WhenFinished());
		}

		FsmState WhenFinished()
		{
			if (finishedSent) return null;
			foreach (FsmStateAction a in activeState.Actions) if (a != null && a.Enabled && !a.Finished) return null;
			finishedSent = true;
			return Target(FsmEvent.Finished.Name);
		}

		// Calls the action; answers where an event it raised leads (events raised in OnExit are dropped).
		FsmState Run(FsmStateAction a, Phase phase)
		{
			running++;
			try
			{
				switch (phase)
				{
					case Phase.Enter: a.OnEnter(); break;
					case Phase.Update: a.OnUpdate(); break;
					case Phase.FixedUpdate: a.OnFixedUpdate(); break;
					case Phase.LateUpdate: a.OnLateUpdate(); break;
					case Phase.Exit: a.OnExit(); break;
				}
			}
			catch (Exception e) { Debug.LogException(e); }
			finally { running--; }
			FsmState next = pending;
			pending = null;
			return phase == Phase.Exit ? null : next;
		}
	}
}
