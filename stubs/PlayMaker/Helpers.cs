// Stand-in for PlayMaker's small helper types: FsmEvent, FsmOwnerDefault, FsmTime and ActionHelpers.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>An event by name; a state's transitions are keyed by it.</summary>
	public class FsmEvent
	{
		/// <summary>Sent by the FSM when every action of the active state has finished.</summary>
		public static readonly FsmEvent Finished = new FsmEvent("FINISHED");

		string name = "";
		public string Name { get { return name; } }

		FsmEvent() { }
		public FsmEvent(string name) { this.name = name ?? ""; }
		public override string ToString() { return name; }
	}

	public enum OwnerDefaultOption { UseOwner}

	/// <summary>An action's target: the FSM's own object, or a given one.</summary>
	public class FsmOwnerDefault
	{
		OwnerDefaultOption ownerOption;
		FsmGameObject gameObject = new FsmGameObject();

		public OwnerDefaultOption OwnerOption { get { return ownerOption; } set { ownerOption = value; } }
		public FsmGameObject GameObject { get { return gameObject; } set { gameObject = value; } }
	}

	public static class FsmTime
	{
		public static float RealtimeSinceStartup { get { return Time.realtimeSinceStartup; } }
	}

	public static class ActionHelpers
	{
		/// <summary>Picks an index at random, each in proportion to its weight; -1 when no weight is above zero.</summary>
		public static int GetRandomWeightedIndex(FsmFloat[] weights)
		{
			float total = 0f;
			foreach (FsmFloat w in weights) if (w != null && w.Value > 0f) total += w.Value;
			if (total <= 0f) return -1;
			float pick = Random.Range(0f, total);
			float sum = 0f;
			for (int i = 0; i < weights.Length; i++)
			{
				if (weights[i] == null || weights[i].Value <= 0f) continue;
				sum += weights[i].Value;
				if (pick < sum) return i;
			}
			for (int i = weights.Length - 1; i >= 0; i--) if (weights[i] != null && weights[i].Value > 0f) return i;
			return -1;
		}
	}
}
