// Stand-in for the Unity engine's animation components (components stand-in: no rendering, no sound,
// state only): Animator remembers the state last played and its parameters; nothing moves. Of the
// state machine a controller asset holds, only the transitions on exit time are kept: a state with one
// is left for its next state once its clip has played; any other state changes only when a script
// plays one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private string m_StateName;
		private float m_StateTime;
		private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void Play(string stateName) { Play(stateName, -1); }

		public void Play(string stateName, int layer)
		{
			m_StateName = stateName;
			m_StateTime = Time.time;
		}

		public void Play(int stateNameHash) { Play(stateNameHash, -1); }

		// A state given by its hash has no name that IsName could answer.
		public void Play(int stateNameHash, int layer)
		{
			m_StateName = null;
		}

		public void PlayInFixedTime(string stateName) { Play(stateName, -1); }

		public void SetBool(string name, bool value) { m_Bools[name] = value; }

		// One state for all layers: the one played last.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// The states whose clips have played since, one after another.
			RuntimeAnimatorController.Transition next;
			while (runtimeAnimatorController != null && (next = runtimeAnimatorController.From(m_StateName)) != null && Time.time >= m_StateTime + next.exitTime)
			{
				m_StateName = next.to;
				m_StateTime += next.exitTime;
			}
			return new AnimatorStateInfo(m_StateName);
		}
	}

	// A controller asset: its transitions on exit time, each from a state to the next once the state's clip (exitTime
	// seconds long) has played.
	public class RuntimeAnimatorController : Object
	{
		[Serializable]
		public class Transition
		{
			public string from;
			public string to;
			public float exitTime;
		}

		public Transition[] transitions = new Transition[0];

		internal Transition From(string state)
		{
			return state == null ? null : Array.Find(transitions, t => t.from == state);
		}
	}

	public struct AnimatorStateInfo
	{
		private readonly string m_Name;

		internal AnimatorStateInfo(string name)
		{
			m_Name = name;
		}

		public bool IsName(string name)
		{
			return m_Name != null && m_Name == name;
		}
	}

	// The legacy Animation component: only switched on and off by the scripts.
	public class Animation : Behaviour {}

	[Serializable]
	public struct Keyframe
	{
		[SerializeField] private float m_Time;
		[SerializeField] private float m_Value;

		public float time { get { return m_Time; } set { m_Time = value; } }

		public float value { get { return m_Value; } set { m_Value = value; } }
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] private Keyframe[] m_Curve;

		// Straight lines between the keys (sorted by time); the end values hold outside them.
		public float Evaluate(float time)
		{
			if (m_Curve.Length == 0)
				return 0f;
			if (time <= m_Curve[0].time)
				return m_Curve[0].value;
			for (int i = 1; i < m_Curve.Length; i++)
			{
				if (time <= m_Curve[i].time)
				{
					Keyframe a = m_Curve[i - 1], b = m_Curve[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			}
			return m_Curve[m_Curve.Length - 1].value;
		}
	}
}
