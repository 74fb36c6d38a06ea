// Stand-in for PlayMaker's PlayMakerFSM component: holds an Fsm, starts it on Start and runs its
// active state's actions each frame while enabled.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	Fsm fsm = new Fsm();

	/// <summary>The FSM (after Instantiate, the copy's own, linked to this component on first use).</summary>
	public Fsm Fsm
	{
		get
		{
			if (!ReferenceEquals(fsm.Owner, this)) fsm.Init(this);
			return fsm;
		}
	}
	public string FsmName { get { return fsm.Name; } set { fsm.Name = value; } }
	public FsmVariables FsmVariables { get { return fsm.Variables; } }
	public string ActiveStateName { get { return fsm.ActiveStateName; } }

	public void SendEvent(string eventName) { Fsm.Event(eventName); }

	void Awake() { fsm.Init(this); }
	void Start() { Fsm.Start(); }
	void FixedUpdate() { Fsm.FixedUpdate(); }
	void Update() { Fsm.Update(); }
	void LateUpdate() { Fsm.LateUpdate(); }
}
