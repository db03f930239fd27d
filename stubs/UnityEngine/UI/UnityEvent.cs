// Stand-in for the Unity engine's UnityEngine.Events (UI stand-in: no rendering, no sound, state only).
// A listener on an engine object is kept as that object and the method's name, serialized, so that
// Instantiate points a clone's listener at the clone's own object, as Unity does with the calls wired
// in a scene or prefab. Any other listener is kept as a delegate, which a clone does not get. A call wired in the
// inspector with no argument or a fixed object argument (AddPersistentListener) ignores the event's own value.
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
		[SerializeField] private bool m_Fixed;
		[SerializeField] private Object m_Argument;

		public PersistentCall() {}

		public PersistentCall(Object target, string methodName, Object argument)
		{
			m_Target = target;
			m_MethodName = methodName;
			m_Argument = argument;
			m_Fixed = true;
		}

		public bool IsFixed { get { return m_Fixed; } }

		// Calls the inspector-wired method with its fixed argument (or none), unless its object is destroyed.
		public void InvokeFixed()
		{
			if (!m_Target)
				return;
			object[] args = (object)m_Argument != null ? new object[] { m_Argument } : new object[0];
			for (Type type = m_Target.GetType(); type != null; type = type.BaseType)
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == m_MethodName && m.GetParameters().Length == args.Length)
					{
						m.Invoke(m_Target, args);
						return;
					}
			throw new MissingMethodException(m_Target.GetType().Name, m_MethodName);
		}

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

		// A listener wired in the scene's inspector: target's method, called with no argument or with argument.
		public void AddPersistentListener(Object target, string methodName, Object argument = null)
		{
			m_Calls.Add(new PersistentCall(target, methodName, argument));
		}

		// The listeners as they stand when Invoke starts, in the order they were added: a delegate, or an
		// inspector-wired call with a fixed argument.
		internal List<object> GetCalls<T>() where T : Delegate
		{
			List<object> calls = new List<object>();
			foreach (PersistentCall c in m_Calls)
			{
				Delegate d = c.IsFixed ? null : c.Get(typeof(T));
				if (c.IsFixed || d != null)
					calls.Add(c.IsFixed ? (object)c : d);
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
			foreach (object call in GetCalls<UnityAction>())
				if (call is PersistentCall) ((PersistentCall)call).InvokeFixed(); else ((UnityAction)call)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public UnityEvent() {}

		public void Invoke(T0 arg0)
		{
			foreach (object call in GetCalls<UnityAction<T0>>())
				if (call is PersistentCall) ((PersistentCall)call).InvokeFixed(); else ((UnityAction<T0>)call)(arg0);
		}
	}
}
