// Stand-in for the Unity engine: GameObject (components, active state, tag/layer, searches, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		internal bool m_Template;
		internal bool m_Filled;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			m_Name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			EngineHost.RegisterGameObject(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag is set that is not defined
		/// in its tag manager.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		/// <summary>
		/// Any integer is stored as the layer here; Unity accepts only layers 0 to 31 and logs an
		/// error otherwise.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		internal bool IsTemplate { get { return m_Transform.root.m_GameObject.m_Template; } }

		public void SetActive(bool value) { EngineHost.SetActive(this, value); }

		public bool CompareTag(string tag) { return m_Tag == tag; }

		public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)EngineHost.AddComponent(this, typeof(T)); }

		internal Component Get(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		internal void Collect(Type type, List<Component> result)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) result.Add(c);
		}

		internal void CollectInChildren(Type type, bool includeInactive, List<Component> result)
		{
			if (!includeInactive && !activeInHierarchy) return;
			Collect(type, result);
			foreach (Transform child in m_Transform.m_Children)
				child.m_GameObject.CollectInChildren(type, includeInactive, result);
		}

		internal static T[] Cast<T>(List<Component> list)
		{
			T[] r = new T[list.Count];
			for (int i = 0; i < r.Length; i++) r[i] = (T)(object)list[i];
			return r;
		}

		internal Component GetInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			CollectInChildren(type, includeInactive, r);
			return r.Count > 0 ? r[0] : null;
		}

		internal Component GetInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy) continue;
				Component c = t.m_GameObject.Get(type);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponent<T>() { return (T)(object)Get(typeof(T)); }
		public T[] GetComponents<T>() { List<Component> r = new List<Component>(); Collect(typeof(T), r); return Cast<T>(r); }
		public T GetComponentInChildren<T>() { return (T)(object)GetInChildren(typeof(T), false); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<Component> r = new List<Component>(); CollectInChildren(typeof(T), includeInactive, r); return Cast<T>(r); }
		public T GetComponentInParent<T>() { return (T)(object)GetInParent(typeof(T)); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { EngineHost.SendMessage(this, methodName, value, true, options); }

		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			bool path = name.IndexOf('/') >= 0;
			foreach (GameObject go in EngineHost.LiveGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (!path) { if (go.name == name) return go; continue; }
				string p = EngineHost.PathOf(go);
				if (rooted ? "/" + p == name : (p == name || p.EndsWith("/" + name))) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in EngineHost.LiveGameObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) r.Add(go);
			return r.ToArray();
		}
	}
}
