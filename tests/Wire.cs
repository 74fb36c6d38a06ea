using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the objects a scene would hold for a script: the script on a new object, and for each of its
/// object references the scene left unset, a child object carrying that component, wired the same way a
/// few levels down. Tests then set what their job needs.
/// </summary>
public static class Wire
{
	public static T Window<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T component = go.AddComponent<T>();
		Fill(component, 3);
		go.SetActive(true);
		return component;
	}

	/// <summary>Fills the unset GameObject and component fields of a script with new children.</summary>
	public static void Fill(Component component, int depth)
	{
		if (depth <= 0) return;
		for (Type t = component.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsNotSerialized) continue;
				object value = f.GetValue(component);
				if (value is UnityEngine.Object && (UnityEngine.Object)value) continue;
				GameObject child;
				if (f.FieldType == typeof(GameObject))
				{
					child = Child(component.gameObject, f.Name);
					f.SetValue(component, child);
				}
				else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType != typeof(Transform))
				{
					child = Child(component.gameObject, f.Name);
					Component c = child.AddComponent(f.FieldType);
					f.SetValue(component, c);
					Fill(c, depth - 1);
				}
			}
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
