// Stand-in for NGUI's UIRoot: the top of a UI hierarchy; Broadcast sends a message through every root's tree.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	static readonly List<UIRoot> roots = new List<UIRoot>();

	/// <summary>The enabled roots of the scene.</summary>
	public static List<UIRoot> list { get { roots.RemoveAll(r => r == null); return roots; } }

	void OnEnable() { if (!roots.Contains(this)) roots.Add(this); }
	void OnDisable() { roots.Remove(this); }

	/// <summary>Sends the message to every active object under every root.</summary>
	public static void Broadcast(string funcName)
	{
		foreach (UIRoot root in list.ToArray())
			if (root != null) root.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}

	public static void Broadcast(string funcName, object param)
	{
		foreach (UIRoot root in list.ToArray())
			if (root != null) root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}
}
