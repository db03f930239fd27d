// Stand-in for the Unity engine's animation components (components stand-in: no rendering, no sound,
// state only): Animator remembers the state last played and its parameters; nothing moves. The state
// machine a controller asset would hold does not exist here, so a state changes only when a script
// plays one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[SerializeField] private float m_Speed = 1f;
		private string m_StateName;
		private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		private Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public float speed
		{
			get { return m_Speed; }
			set { m_Speed = value; }
		}

		public void Play(string stateName) { Play(stateName, -1); }

		public void Play(string stateName, int layer)
		{
			m_StateName = stateName;
		}

		public void Play(int stateNameHash) { Play(stateNameHash, -1); }

		// A state given by its hash has no name that IsName could answer.
		public void Play(int stateNameHash, int layer)
		{
			m_StateName = null;
		}

		public void PlayInFixedTime(string stateName) { Play(stateName, -1); }

		public void PlayInFixedTime(string stateName, int layer) { Play(stateName, layer); }

		public void SetBool(string name, bool value) { m_Bools[name] = value; }

		public bool GetBool(string name)
		{
			bool v;
			m_Bools.TryGetValue(name, out v);
			return v;
		}

		public void SetFloat(string name, float value) { m_Floats[name] = value; }

		// A trigger is a bool that a transition would reset; no transition runs here, so it stays set.
		public void SetTrigger(string name) { m_Bools[name] = true; }

		// One state for all layers: the one played last.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(m_StateName);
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

		public Keyframe(float time, float value)
		{
			m_Time = time;
			m_Value = value;
		}

		public float time { get { return m_Time; } set { m_Time = value; } }

		public float value { get { return m_Value; } set { m_Value = value; } }
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] private Keyframe[] m_Curve;

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Curve = keys;
		}

		public Keyframe[] keys
		{
			get { return m_Curve; }
			set { m_Curve = value; }
		}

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
