// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke, print), run by EngineHost's frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = EngineHost.CallForEnumerator(this, methodName, value);
			return routine == null ? null : EngineHost.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, methodName, null, null); }

		public void StopCoroutine(Coroutine routine) { if (routine != null) EngineHost.StopCoroutines(this, null, null, routine); }

		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }

		public static void print(object message) { Debug.Log(message); }
	}
}
