// Stand-in for the Unity engine's ParticleSystem (components stand-in: no rendering, no sound, state
// only): it keeps its settings; nothing plays and no particle exists.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[SerializeField] private Color m_StartColor = Color.white;
		[SerializeField] private float m_StartSize = 1f;
		[SerializeField] private float m_PlaybackSpeed = 1f;
		[SerializeField] private MinMaxGradient m_ColorOverLifetime;

		public Color startColor
		{
			get { return m_StartColor; }
			set { m_StartColor = value; }
		}

		public float startSize
		{
			get { return m_StartSize; }
			set { m_StartSize = value; }
		}

		public float playbackSpeed
		{
			get { return m_PlaybackSpeed; }
			set { m_PlaybackSpeed = value; }
		}

		public ColorOverLifetimeModule colorOverLifetime
		{
			get { return new ColorOverLifetimeModule(this); }
		}

		public void Play() { Play(true); }

		public void Play(bool withChildren) { }

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren) { }

		// A handle that writes straight into its particle system, as Unity's modules do.
		public struct ColorOverLifetimeModule
		{
			private readonly ParticleSystem m_ParticleSystem;

			internal ColorOverLifetimeModule(ParticleSystem particleSystem)
			{
				m_ParticleSystem = particleSystem;
			}

			public MinMaxGradient color
			{
				get { return m_ParticleSystem.m_ColorOverLifetime; }
				set { m_ParticleSystem.m_ColorOverLifetime = value; }
			}
		}

		[Serializable]
		public struct MinMaxGradient
		{
			[SerializeField] private Gradient m_Gradient;
			[SerializeField] private Color m_Color;

			public MinMaxGradient(Gradient gradient)
			{
				m_Gradient = gradient;
				m_Color = Color.white;
			}

			public MinMaxGradient(Color color)
			{
				m_Gradient = null;
				m_Color = color;
			}

			public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}
	}

	// Colour keys over 0..1; only handed on to a particle system here.
	[Serializable]
	public class Gradient
	{
		public Gradient() {}
	}
}
