// Stand-in for PlayMaker's action attributes and their enums: editor hints only, kept as given.
using System;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// This stub lists only some of PlayMaker's action categories; the real enum has more, such as
	/// Audio.
	/// </summary>
	public enum ActionCategory
	{
		Action, Animation, Camera, Character, Color, Effects, GameLogic, GameObject, Gen, GUI, Input, Level, Logic, Physics2D, Playback
	}

	/// <summary>
	/// Only Variable is defined in this stub, while PlayMaker's UIHint offers many more editor
	/// hints.
	/// </summary>
	public enum UIHint { Variable }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public string Category { get; private set; }
		public ActionCategoryAttribute(string category) { Category = category; }
		public ActionCategoryAttribute(ActionCategory category) { Category = category.ToString(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public string Text { get; private set; }
		public TooltipAttribute(string text) { Text = text; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHint Hint { get; private set; }
		public UIHintAttribute(UIHint hint) { Hint = hint; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HasFloatSliderAttribute : Attribute
	{
		public float MinValue { get; private set; }
		public float MaxValue { get; private set; }
		public HasFloatSliderAttribute(float minValue, float maxValue) { MinValue = minValue; MaxValue = maxValue; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CompoundArrayAttribute : Attribute
	{
		public string Name { get; private set; }
		public string FirstArrayName { get; private set; }
		public string SecondArrayName { get; private set; }
		public CompoundArrayAttribute(string name, string firstArrayName, string secondArrayName)
		{
			Name = name; FirstArrayName = firstArrayName; SecondArrayName = secondArrayName;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ActionSectionAttribute : Attribute
	{
		public string Section { get; private set; }
		public ActionSectionAttribute(string section) { Section = section; }
	}
}
