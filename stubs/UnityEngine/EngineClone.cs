// Stand-in for the Unity engine: what the engine's serializer does for a player: the serialized-field rules, Instantiate
// (cloning a hierarchy with its components' serialized fields, references inside the clone remapped to the clone's own
// objects) and the scene fields (blank engine objects for null serialized fields, as a scene would have filled them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		static Dictionary<Type, List<FieldInfo>> s_FieldCache = new Dictionary<Type, List<FieldInfo>>();

		internal static bool IsEngineType(Type t) { return t.Namespace == "UnityEngine" || t.Namespace == "UnityEngine.UI"; }

		static bool IsEngineNamespace(Type t) { return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine.")); }

		// Types the engine's serializer writes: primitives, strings, enums, engine values and objects, [Serializable] types,
		// and arrays / List<T> of those.
		internal static bool IsSerializableType(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t == typeof(string) || t.IsEnum) return t != typeof(IntPtr) && t != typeof(UIntPtr);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
			if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
			if (t.IsGenericType) return false;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (IsEngineNamespace(t)) return true;
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			return t.IsSerializable && !t.IsAbstract;
		}

		// Serialized fields of a type and its bases (public or [SerializeField]; not static, readonly or [NonSerialized]),
		// down to the engine's own object classes.
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> r;
			lock (s_FieldCache)
				if (s_FieldCache.TryGetValue(type, out r)) return r;
			r = new List<FieldInfo>();
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				chain.Insert(0, t);
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (!IsSerializableType(f.FieldType, true)) continue;
					r.Add(f);
				}
			lock (s_FieldCache) s_FieldCache[type] = r;
			return r;
		}

		// The fields the clone copies: for the engine's own types (widgets, colliders...) all their state, for the
		// project's types the serialized fields.
		static List<FieldInfo> CloneFields(Type type)
		{
			List<FieldInfo> r = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				if (!IsEngineNamespace(t))
				{
					foreach (FieldInfo f in SerializedFields(t))
						if (f.DeclaringType == t) r.Add(f);
					continue;
				}
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral) r.Add(f);
			}
			return r;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			// A null value stays null in the clone here, whereas Unity's serializer turns a null
			// serialized array or List into an empty one and a null field of a [Serializable]
			// class into a new instance.
			if (v == null) return null;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			Object uo = v as Object;
			if (uo != null)
			{
				object m;
				return map.TryGetValue(uo, out m) ? m : v;
			}
			Delegate d = v as Delegate;
			if (d != null)
			{
				Delegate result = null;
				foreach (Delegate one in d.GetInvocationList())
				{
					object m;
					Delegate nd = one.Target != null && map.TryGetValue(one.Target, out m) ? Delegate.CreateDelegate(one.GetType(), m, one.Method) : one;
					result = Delegate.Combine(result, nd);
				}
				return result;
			}
			if (depth > 10) return null;
			if (t.IsArray)
			{
				Array src = (Array)v;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
				return dst;
			}
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
			{
				if (v is IDictionary)
				{
					IDictionary nd = (IDictionary)Activator.CreateInstance(t);
					foreach (DictionaryEntry e in (IDictionary)v) nd[e.Key] = CopyValue(e.Value, map, depth + 1);
					return nd;
				}
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (t.IsValueType && !IsEngineNamespace(t) && !t.IsSerializable) return v;
			if (!IsEngineNamespace(t) && !t.IsSerializable) return v;
			object copy = t.IsValueType ? Activator.CreateInstance(t) : NewInstance(t);
			foreach (FieldInfo f in CloneFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}

		internal static object NewInstance(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component[]> pairs)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_ActiveSelf = src.m_ActiveSelf;
			if (src.m_Transform is RectTransform) MakeRectTransform(go);
			go.m_Transform.CopyFrom(src.m_Transform);
			if (parent != null) Link(go.m_Transform, parent);
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = (Component)NewInstance(c.GetType());
				Attach(go, nc);
				map[c] = nc;
				pairs.Add(new Component[] { c, nc });
			}
			foreach (Transform child in src.m_Transform.m_Children.ToArray())
				CloneTree(child.m_GameObject, go.m_Transform, map, pairs);
			return go;
		}

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool hasPose, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).m_GameObject;
			if (src == null) return original.CloneAsset();
			GameObject root = src.m_Transform.root.m_GameObject;
			if (root.m_Template && !root.m_Filled)
			{
				root.m_Filled = true;
				HashSet<Component> done = new HashSet<Component>();
				for (bool more = true; more; )
				{
					more = false;
					List<Component> all = new List<Component>();
					foreach (GameObject g in Subtree(root)) all.AddRange(g.m_Components);
					foreach (Component c in all) if (done.Add(c)) { FillSceneFields(c); more = true; }
				}
			}
			Vector3 srcPos = src.m_Transform.position;
			Quaternion srcRot = src.m_Transform.rotation;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component[]> pairs = new List<Component[]>();
			GameObject clone = CloneTree(src, null, map, pairs);
			clone.name = src.name + "(Clone)";
			foreach (Component[] p in pairs)
			{
				foreach (FieldInfo f in CloneFields(p[0].GetType()))
					f.SetValue(p[1], CopyValue(f.GetValue(p[0]), map, 0));
				if (p[0] is Behaviour) ((Behaviour)p[1]).m_Enabled = ((Behaviour)p[0]).m_Enabled;
			}
			if (parent != null) Link(clone.m_Transform, parent);
			if (hasPose)
			{
				clone.m_Transform.position = position;
				clone.m_Transform.rotation = rotation;
			}
			else if (parent == null || worldSpace)
			{
				clone.m_Transform.position = srcPos;
				clone.m_Transform.rotation = srcRot;
			}
			if (!clone.IsTemplate)
			{
				if (s_Loading)
				{
					foreach (Component[] p in pairs) { p[1].m_Deferred = true; s_Deferred.Add(p[1]); }
				}
				else
				{
					foreach (Component[] p in pairs)
						if (!p[1].m_Destroyed && p[1].m_GameObject.activeInHierarchy) Wake(p[1]);
				}
			}
			object result;
			return original is Component ? (Object)(map.TryGetValue(original, out result) ? result : null) : clone;
		}

		// A scene would have filled each serialized field of an engine type; here each null one gets a blank object:
		// a child GameObject named after the field (inactive when the field is a GameObject) holding the component,
		// or a new asset.
		static readonly HashSet<KeyValuePair<Component, string>> s_LeftEmpty = new HashSet<KeyValuePair<Component, string>>();

		// A field that the scene leaves empty (None in the inspector): the scene-field fill passes it over.
		public static void LeaveEmpty(Component c, string field)
		{
			s_LeftEmpty.Add(new KeyValuePair<Component, string>(c, field));
		}

		internal static void FillSceneFields(Component c)
		{
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				Type ft = f.FieldType;
				// The engine's own serializable settings (RectOffset, AnimationCurve, Gradient) are never null in a scene.
				if (ft.IsClass && ft.Namespace == "UnityEngine" && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null && f.GetValue(c) == null)
				{
					f.SetValue(c, Activator.CreateInstance(ft));
					continue;
				}
				if (!typeof(Object).IsAssignableFrom(ft) || ft.IsAbstract) continue;
				if (ft != typeof(GameObject) && !IsEngineType(ft)) continue;
				if ((Object)f.GetValue(c) != null || s_LeftEmpty.Contains(new KeyValuePair<Component, string>(c, f.Name))) continue;
				if (ft.IsAssignableFrom(c.GetType())) continue;
				object value = null;
				if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
				{
					GameObject child = new GameObject(f.Name);
					if (ft == typeof(GameObject)) child.m_ActiveSelf = false;
					Link(child.m_Transform, c.transform);
					if (c.transform is RectTransform || ft.Namespace == "UnityEngine.UI" || ft == typeof(RectTransform)) MakeRectTransform(child);
					if (ft == typeof(GameObject)) value = child;
					else if (typeof(Transform).IsAssignableFrom(ft)) value = child.m_Transform;
					else value = AddComponent(child, ft);
				}
				else if (ft.GetConstructor(Type.EmptyTypes) != null)
				{
					Object asset = (Object)Activator.CreateInstance(ft);
					asset.name = f.Name;
					value = asset;
				}
				if (value != null) f.SetValue(c, value);
			}
		}
	}
}
