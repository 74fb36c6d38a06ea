// Stand-in for PlayMaker's FsmStateAction: the base of the game's actions, run by its state in Fsm.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		bool enabled = true;
		// Runtime links and progress, set by the owning Fsm (a copy is re-linked by its own Fsm).
		[NonSerialized] Fsm fsm;
		[NonSerialized] FsmState state;
		[NonSerialized] bool finished;
		[NonSerialized] internal bool awoken;

		public Fsm Fsm { get { return fsm; } }
		/// <summary>The object of the PlayMakerFSM running this action.</summary>
		public GameObject Owner { get { return fsm == null ? null : fsm.GameObject; } }
		/// <summary>A disabled action is skipped and does not hold its state from finishing.</summary>
		public bool Enabled { get { return enabled; } set { enabled = value; } }
		public bool Finished { get { return finished; } internal set { finished = value; } }

		internal void Link(Fsm fsm, FsmState state) { this.fsm = fsm; this.state = state; }

		/// <summary>Stops the action's updates; when all of a state's actions have finished, the FSM sends FINISHED.</summary>
		public void Finish() { finished = true; }

		/// <summary>Editor defaults; not called at run time (the host calls it when it wants them).</summary>
		public virtual void Reset() { }
		/// <summary>Called once when the FSM starts.</summary>
		public virtual void Awake() { }
		public virtual void OnEnter() { }
		public virtual void OnUpdate() { }
		public virtual void OnFixedUpdate() { }
		public virtual void OnLateUpdate() { }
		public virtual void OnExit() { }
		/// <summary>Editor check of the action's settings: an error text, or null when fine.</summary>
		public virtual string ErrorCheck() { return null; }

		public void LogError(string text)
		{
			Debug.LogError((fsm == null ? "" : fsm.Name + " : " + (state == null ? "" : state.Name) + " : ") + GetType().Name + " : " + text);
		}
	}
}
