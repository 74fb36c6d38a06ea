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
		public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }
		public bool CompareTag(string t) { return gameObject_.CompareTag(t); }

		public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject_.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject_.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject_.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return gameObject_.GetComponents(type); }
		public T GetComponentInChildren<T>() { return gameObject_.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject_.GetComponentInChildren(type); }
		public T GetComponentInParent<T>() { return gameObject_.GetComponentInParent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject_.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject_.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject_.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return gameObject_.GetComponentsInChildren(type, includeInactive); }

		public void SendMessage(string methodName) { gameObject_.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject_.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject_.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject_.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName) { gameObject_.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { gameObject_.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { gameObject_.SendMessageUpwards(methodName, value, options); }
		public void BroadcastMessage(string methodName) { gameObject_.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { gameObject_.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject_.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { gameObject_.BroadcastMessage(methodName, value, options); }

		public Renderer renderer { get { return gameObject_.renderer; } }
		public Collider collider { get { return gameObject_.collider; } }
		public Rigidbody rigidbody { get { return gameObject_.rigidbody; } }
		public Animation animation { get { return gameObject_.animation; } }
		public AudioSource audio { get { return gameObject_.audio; } }
		public Camera camera { get { return gameObject_.camera; } }
		public Light light { get { return gameObject_.light; } }
		public ParticleEmitter particleEmitter { get { return gameObject_.particleEmitter; } }
		public ParticleSystem particleSystem { get { return gameObject_.particleSystem; } }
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
		internal string methodName;
		internal object waitFor;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Engine.Invocation> invocations = new List<Engine.Invocation>();


		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void CancelInvoke() { invocations.Clear(); }
		public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking() { return invocations.Count > 0; }
		public bool IsInvoking(string methodName) { return invocations.Exists(i => i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator e = Messages.Invoke(this, methodName, value, value != null) as IEnumerator;
			return e == null ? null : Engine.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines) if (c.methodName == methodName) c.done = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines) if (c.stack.Contains(routine)) c.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
