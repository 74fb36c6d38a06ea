// Stand-in for PlayMaker's FSM variable types (FsmInt, FsmFloat, FsmBool, FsmString, FsmGameObject,
// FsmVector3, FsmColor) and FsmVariables, which makes named variables on first use.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>A value an action or an FSM holds; a named one belongs to an FSM's variables.</summary>
	public abstract class NamedVariable
	{
		string name = "";
		bool useVariable;

		public string Name { get { return name; } set { name = value ?? ""; } }
		/// <summary>True when the value stands for an FSM variable rather than a constant.</summary>
		public bool UseVariable { get { return useVariable; } set { useVariable = value; } }
		/// <summary>True for a variable slot left at "None": it is to be ignored.</summary>
		public bool IsNone { get { return useVariable && name.Length == 0; } }
	}

	public class FsmInt : NamedVariable
	{
		int value;
		public int Value { get { return value; } set { this.value = value; } }
		public FsmInt() { }
		public FsmInt(int value) { this.value = value; }
		public static implicit operator FsmInt(int value) { return new FsmInt(value); }
		public override string ToString() { return value.ToString(); }
	}

	public class FsmFloat : NamedVariable
	{
		float value;
		public float Value { get { return value; } set { this.value = value; } }
		public FsmFloat() { }
		public FsmFloat(float value) { this.value = value; }
		public static implicit operator FsmFloat(float value) { return new FsmFloat(value); }
		public override string ToString() { return value.ToString(); }
	}

	public class FsmBool : NamedVariable
	{
		bool value;
		public bool Value { get { return value; } set { this.value = value; } }
		public FsmBool() { }
		public FsmBool(bool value) { this.value = value; }
		public static implicit operator FsmBool(bool value) { return new FsmBool(value); }
		public override string ToString() { return value.ToString(); }
	}

	public class FsmString : NamedVariable
	{
		string value = "";
		public string Value { get { return value; } set { this.value = value; } }
		public FsmString() { }
		/// <summary>A constant string (PlayMaker names a variable through the Name property instead).</summary>
		public FsmString(string value) { this.value = value; }
		public static implicit operator FsmString(string value) { return new FsmString(value); }
		public override string ToString() { return value; }
	}

	public class FsmGameObject : NamedVariable
	{
		GameObject value;
		public GameObject Value { get { return value; } set { this.value = value; } }
		public FsmGameObject() { }
		public FsmGameObject(GameObject value) { this.value = value; }
		public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject(value); }
		public override string ToString() { return value == null ? "None" : value.name; }
	}

	public class FsmVector3 : NamedVariable
	{
		Vector3 value;
		public Vector3 Value { get { return value; } set { this.value = value; } }
		public FsmVector3() { }
		public FsmVector3(Vector3 value) { this.value = value; }
		public static implicit operator FsmVector3(Vector3 value) { return new FsmVector3(value); }
		public override string ToString() { return value.ToString(); }
	}

	public class FsmColor : NamedVariable
	{
		Color value;
		public Color Value { get { return value; } set { this.value = value; } }
		public FsmColor() { }
		public override string ToString() { return value.ToString(); }
	}

	/// <summary>An FSM's named variables. A variable is made the first time it is asked for, and the same
	/// object is answered for the same name and type after that, so whoever holds it shares its value.</summary>
	public class FsmVariables
	{
		List<NamedVariable> variables = new List<NamedVariable>();

		public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
		public FsmFloat GetFsmFloat(string name) { return Get<FsmFloat>(name); }
		public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }
		public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
		public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }
		public FsmVector3 GetFsmVector3(string name) { return Get<FsmVector3>(name); }

		T Get<T>(string name) where T : NamedVariable, new()
		{
			foreach (NamedVariable v in variables)
				if (v.Name == name && v is T) return (T)v;
			T made = new T();
			made.Name = name;
			made.UseVariable = true;
			variables.Add(made);
			return made;
		}
	}
}
