// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the component side of the object model,
// enabled flags, Invoke and coroutines (run by Engine's frame loop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject gameObject_;
		public GameObject gameObject { get { return gameObject_; } }
		public Transform transform { get { return gameObject_ == null ? null : gameObject_.transform; } }
		public override string name { get { return gameObject_ == null ? base.name : gameObject_.name; } set { if (gameObject_ != null) gameObject_.name = value; else base.name = value; } }
		/// <summary>
		/// Any string is taken as a tag here; Unity throws for a tag not defined in its tag
		/// manager.
		/// </summary>
		public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }

		public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject_.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject_.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject_.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return gameObject_.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject_.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { gameObject_.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject_.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject_.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { gameObject_.BroadcastMessage(methodName, value, options); }
		public Collider collider { get { return gameObject_.collider; } }
		public Animation animation { get { return gameObject_.animation; } }
		public Camera camera { get { return gameObject_.camera; } }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		// Lifecycle bookkeeping, kept by Engine.
		[NonSerialized] internal bool awoken, started, live;
		public bool enabled
		{
			get { return enabledFlag; }
			set { if (enabledFlag == value) return; enabledFlag = value; Engine.RefreshBehaviour(this); }
		}
		public bool isActiveAndEnabled { get { return enabledFlag && gameObject_ != null && gameObject_.activeInHierarchy; } }
	}

	public sealed class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object waitFor;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Engine.Invocation> invocations = new List<Engine.Invocation>();


		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; }
	}

	public class YieldInstruction { }
}
