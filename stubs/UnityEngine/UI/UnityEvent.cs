// Stand-in for the Unity engine's UnityEngine.Events (UI stand-in: no rendering, no sound, state only).
// A listener on an engine object is kept as that object and the method's name, serialized, so that
// Instantiate points a clone's listener at the clone's own object, as Unity does with the calls wired
// in a scene or prefab. Any other listener is kept as a delegate, which a clone does not get.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	internal class PersistentCall
	{
		[SerializeField] private Object m_Target;
		[SerializeField] private string m_MethodName;
		[NonSerialized] private Delegate m_Delegate;

		public PersistentCall() {}

		public PersistentCall(Delegate call)
		{
			m_Delegate = call;
			m_Target = call.Target as Object;
			m_MethodName = call.Method.Name;
		}

		// The delegate to call, or null when its object is destroyed.
		public Delegate Get(Type delegateType)
		{
			if ((object)m_Target == null)
				return m_Delegate;
			if (!m_Target)
				return null;
			if (m_Delegate == null || !ReferenceEquals(m_Delegate.Target, m_Target))
				m_Delegate = Delegate.CreateDelegate(delegateType, m_Target, FindMethod(m_Target.GetType(), delegateType));
			return m_Delegate;
		}

		private MethodInfo FindMethod(Type type, Type delegateType)
		{
			ParameterInfo[] ps = delegateType.GetMethod("Invoke").GetParameters();
			Type[] types = new Type[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				types[i] = ps[i].ParameterType;
			for (; type != null; type = type.BaseType)
			{
				MethodInfo m = type.GetMethod(m_MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
				if (m != null)
					return m;
			}
			throw new MissingMethodException(m_Target.GetType().Name, m_MethodName);
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] private List<PersistentCall> m_Calls = new List<PersistentCall>();

		protected void AddCall(Delegate call)
		{
			m_Calls.Add(new PersistentCall(call));
		}

		// The listeners as they stand when Invoke starts, in the order they were added.
		protected List<T> GetCalls<T>() where T : Delegate
		{
			List<T> calls = new List<T>();
			foreach (PersistentCall c in m_Calls)
			{
				Delegate d = c.Get(typeof(T));
				if (d != null)
					calls.Add((T)d);
			}
			return calls;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public UnityEvent() {}

		public void AddListener(UnityAction call) { AddCall(call); }

		public void Invoke()
		{
			foreach (UnityAction call in GetCalls<UnityAction>())
				call();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public UnityEvent() {}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in GetCalls<UnityAction<T0>>())
				call(arg0);
		}
	}
}
