// Stand-in for HOTween's value plug-ins: reads and writes one named field or property (float, Vector2/3/4, Color) by reflection.
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PropertyTween
	{
		readonly object target;
		readonly FieldInfo field;
		readonly PropertyInfo property;
		readonly Type type;
		readonly float[] end;
		float[] start;

		PropertyTween(object target, FieldInfo field, PropertyInfo property, float[] end)
		{
			this.target = target;
			this.field = field;
			this.property = property;
			type = field != null ? field.FieldType : property.PropertyType;
			this.end = end;
		}

		/// <summary>Answers null (with a warning) when the target has no such public member or the value type is not tweenable.</summary>
		internal static PropertyTween Create(object target, string name, object endValue)
		{
			if (target == null) return null;
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
			Type t = target.GetType();
			PropertyInfo property = t.GetProperty(name, flags);
			FieldInfo field = property == null ? t.GetField(name, flags) : null;
			if (property != null && (!property.CanRead || !property.CanWrite)) property = null;
			Type memberType = field != null ? field.FieldType : property != null ? property.PropertyType : null;
			float[] end = ToComponents(endValue);
			if (memberType == null || end == null || !IsTweenable(memberType))
			{
				Debug.LogWarning("HOTween: can't tween \"" + name + "\" of " + target + " to " + endValue);
				return null;
			}
			return new PropertyTween(target, field, property, end);
		}

		internal void Begin() { start = ToComponents(field != null ? field.GetValue(target) : property.GetValue(target, null)); }

		internal void Apply(float t)
		{
			float[] v = new float[4];
			for (int i = 0; i < 4; i++) v[i] = t >= 1f ? end[i] : start[i] + (end[i] - start[i]) * t;
			object value = FromComponents(v, type);
			if (field != null) field.SetValue(target, value);
			else property.SetValue(target, value, null);
		}

		static bool IsTweenable(Type t)
		{
			return t == typeof(float) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Color);
		}

		static float[] ToComponents(object v)
		{
			if (v is float) return new[] { (float)v, 0f, 0f, 0f };
			if (v is int) return new[] { (float)(int)v, 0f, 0f, 0f };
			if (v is double) return new[] { (float)(double)v, 0f, 0f, 0f };
			if (v is Vector2) { Vector2 a = (Vector2)v; return new[] { a.x, a.y, 0f, 0f }; }
			if (v is Vector3) { Vector3 a = (Vector3)v; return new[] { a.x, a.y, a.z, 0f }; }
			if (v is Vector4) { Vector4 a = (Vector4)v; return new[] { a.x, a.y, a.z, a.w }; }
			if (v is Color) { Color a = (Color)v; return new[] { a.r, a.g, a.b, a.a }; }
			return null;
		}

		static object FromComponents(float[] c, Type t)
		{
			if (t == typeof(float)) return c[0];
			if (t == typeof(Vector2)) return new Vector2(c[0], c[1]);
			if (t == typeof(Vector3)) return new Vector3(c[0], c[1], c[2]);
			if (t == typeof(Vector4)) return new Vector4(c[0], c[1], c[2], c[3]);
			return new Color(c[0], c[1], c[2], c[3]);
		}
	}
}
