// Stand-in for the Unity engine: the yield instructions a coroutine can wait on (driven by EngineHost's frame loop).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal IEnumerator m_Routine;
		internal bool m_Done;
		internal object m_Wait;
		internal int m_ResumeFrame;
		internal float m_ResumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_Owner = owner;
			m_Routine = routine;
			m_MethodName = methodName;
		}
	}

	/// <summary>
	/// This stub has only isDone and progress; Unity's AsyncOperation also has
	/// allowSceneActivation, priority and a completed event.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
