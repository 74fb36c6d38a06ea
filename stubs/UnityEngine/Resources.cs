// Stand-in for Unity's Resources: a ScriptableObject comes from <Resources>/<path>.xml read with XmlSerializer,
// a TextAsset from the file; a prefab, sound, picture or video is a blank placeholder unless the host or a
// test registered one for the path (Engine.NewPrefab / Engine.RegisterAsset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>The folder the data files are read from (the build copies src/Resources beside the program).</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type type)
		{
			Object asset = Engine.FindAsset(path);
			if (asset != null && (type == null || type.IsInstanceOfType(asset))) return asset;

			string xml = Path.Combine(Root, path + ".xml");
			if (File.Exists(xml) && (type == null || typeof(ScriptableObject).IsAssignableFrom(type)))
			{
				Type t = type ?? RootType(xml);
				if (t != null && typeof(ScriptableObject).IsAssignableFrom(t))
				{
					using (FileStream s = File.OpenRead(xml))
					{
						Object o = (Object)new XmlSerializer(t, Overrides(t)).Deserialize(s);
						o.name = Path.GetFileName(path);
						return o;
					}
				}
			}
			string file = FindFile(path);
			if (file != null && (type == null || type == typeof(TextAsset) || type == typeof(Object)))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file), bytes = File.ReadAllBytes(file) };
			if (type != null && typeof(ScriptableObject).IsAssignableFrom(type)) return null;
			// A path with no matching asset gives a cached blank object of the asked type here (a
			// GameObject when no type is given), where Unity's Resources.Load returns null.
			return Placeholder(path, type ?? typeof(GameObject));
		}

		// Unity's serializer leaves out what it cannot store (dictionaries, interfaces); so does this.
		static XmlAttributeOverrides Overrides(Type root)
		{
			XmlAttributeOverrides o = new XmlAttributeOverrides();
			HashSet<Type> seen = new HashSet<Type>();
			Stack<Type> todo = new Stack<Type>();
			todo.Push(root);
			while (todo.Count > 0)
			{
				Type t = todo.Pop();
				if (t == null || !seen.Add(t) || t.IsPrimitive || t == typeof(string) || t.IsEnum) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (ft.IsInterface || typeof(System.Collections.IDictionary).IsAssignableFrom(ft) || typeof(Delegate).IsAssignableFrom(ft))
					{
						XmlAttributes ignore = new XmlAttributes { XmlIgnore = true };
						o.Add(t, f.Name, ignore);
						continue;
					}
					todo.Push(ft.IsArray ? ft.GetElementType() : ft.IsGenericType ? ft.GetGenericArguments()[0] : ft);
				}
				todo.Push(t.BaseType);
			}
			return o;
		}

		static Type RootType(string xml)
		{
			using (XmlReader r = XmlReader.Create(xml))
			{
				r.MoveToContent();
				return Engine.FindType(r.LocalName);
			}
		}

		static string FindFile(string path)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
		}

		static Object Placeholder(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object o;
			if (placeholders.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject) || type == typeof(Object)) o = Engine.NewAssetObject(name);
			else if (typeof(Component).IsAssignableFrom(type)) o = Engine.NewAssetObject(name).AddComponent(type);
			else if (!type.IsAbstract) { o = (Object)Activator.CreateInstance(type, true); o.name = name; }
			if (o != null) placeholders[key] = o;
			return o;
		}

		internal static void Reset() { placeholders.Clear(); }
	}
}
