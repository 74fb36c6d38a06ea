// Stand-in for Unity's Instantiate: copies a GameObject tree and the serialized fields of its components;
// references into the copied tree point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		sealed class RefComparer : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		static readonly Assembly stubs = typeof(Object).Assembly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original.ShallowCopy();
				copy.Renew();
				return copy;
			}
			if (go == null) go = comp.gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(new RefComparer());
			GameObject root = CopyTree(go, null, map);
			root.name = go.name + "(Clone)";
			Transform rt = root.transform;
			rt.localPos = position ?? go.transform.position;
			rt.localRot = Quaternion.Normalized(rotation ?? go.transform.rotation);
			rt.localScl = go.transform.lossyScale;
			foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map, 0);
			Engine.RefreshActivation(root);
			return comp != null ? (Object)map[comp] : root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.activeSelfFlag = src.activeSelfFlag;
			map[src] = dst;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			dt.localPos = st.localPos; dt.localRot = st.localRot; dt.localScl = st.localScl;
			if (parent != null) { dt.parentTransform = parent; parent.children.Add(dt); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				InitSerializedFields(n, 0);
				n.gameObject_ = dst;
				dst.components.Add(n);
				map[c] = n;
				if (n is Behaviour) Engine.Track((Behaviour)n);
			}
			foreach (Transform child in st.children.ToArray())
				if (!child.destroyed) CopyTree(child.gameObject_, dt, map);
			return dst;
		}

		static bool Copied(FieldInfo f, Type owner)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (f.FieldType.IsSubclassOf(typeof(Delegate)) || f.FieldType == typeof(Delegate)) return false;
			if (f.DeclaringType.Assembly == stubs) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Copied(f, t)) continue;
					object v = f.GetValue(src);
					bool ok;
					object c = CopyValue(v, map, depth, out ok);
					if (ok) f.SetValue(dst, c);
				}
		}

		static bool IsData(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsSerializable) return true;
			for (Type b = t; b != null; b = b.BaseType) if (b.Assembly == stubs) return true;
			return false;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth, out bool ok)
		{
			ok = true;
			// A null copies as null, so a null string, array, list or [Serializable] class field
			// stays null in the clone, overwriting what InitSerializedFields set when the
			// component was made; Unity's serializer never keeps such a field null and gives the
			// clone an empty string or collection or a new instance.
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object)
			{
				object m;
				return map.TryGetValue(v, out m) ? m : v;
			}
			if (depth > 10) return v;
			object done;
			// Objects already met are answered from the map, so two fields that share one plain
			// [Serializable] object still share one copy; Unity's serializer stores such objects
			// by value and gives each field its own copy.
			if (map.TryGetValue(v, out done)) return done;
			Type t = v.GetType();
			if (v is Array)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++) { bool eok; object e = CopyValue(a.GetValue(i), map, depth + 1, out eok); n.SetValue(eok ? e : a.GetValue(i), i); }
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v, n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (object e in l) { bool eok; object c = CopyValue(e, map, depth + 1, out eok); n.Add(eok ? c : e); }
				return n;
			}
			// Unity does not serialize dictionaries, so its clone keeps what the field initializer
			// makes; this stub copies a dictionary whose generic arguments include a type from
			// this assembly, copying the values and sharing the keys.
			if (v is IDictionary && IsStubOwned(t))
			{
				IDictionary d = (IDictionary)v, n = (IDictionary)Activator.CreateInstance(t);
				map[v] = n;
				foreach (DictionaryEntry e in d) { bool eok; object c = CopyValue(e.Value, map, depth + 1, out eok); n[e.Key] = eok ? c : e.Value; }
				return n;
			}
			if (IsData(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object n = Activator.CreateInstance(t, true);
				map[v] = n;
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			ok = false;
			return null;
		}

		/// <summary>
		/// Unity's serializer never leaves a serialized field of a script null: strings are empty,
		/// arrays and lists empty, [Serializable] classes made. A new component gets the same.
		/// </summary>
		internal static void InitSerializedFields(object o, int depth)
		{
			if (depth > 7) return;
			for (Type t = o.GetType(); t != null && t.Assembly != stubs; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Copied(f, t) || f.GetValue(o) != null) continue;
					Type ft = f.FieldType;
					object v = null;
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
					else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
						&& ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					{
						v = Activator.CreateInstance(ft, true);
						InitSerializedFields(v, depth + 1);
					}
					if (v != null) f.SetValue(o, v);
				}
		}

		static bool IsStubOwned(Type t)
		{
			foreach (Type a in t.GetGenericArguments()) if (a.Assembly == stubs) return true;
			return false;
		}
	}
}
