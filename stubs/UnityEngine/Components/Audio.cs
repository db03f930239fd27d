// Stand-in for the Unity engine's audio (components stand-in: no rendering, no sound, state only):
// AudioSource, AudioListener and AudioClip keep their settings and sample data; nothing is heard.
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		[SerializeField] private float m_Volume = 1f;

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		// Silent.
		public void PlayOneShot(AudioClip clip) {}

		public void PlayOneShot(AudioClip clip, float volumeScale) {}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {}
	}

	public class AudioListener : Behaviour
	{
		private static bool s_Pause;
		private static float s_Volume = 1f;

		public static bool pause
		{
			get { return s_Pause; }
			set { s_Pause = value; }
		}

		public static float volume
		{
			get { return s_Volume; }
			set { s_Volume = value; }
		}
	}

	// Interleaved float samples; a new clip is empty, one channel.
	public class AudioClip : Object
	{
		private float[] m_Data = new float[0];
		private int m_Channels = 1;
		private int m_Frequency = 44100;

		public AudioClip() {}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_Channels = channels;
			clip.m_Frequency = frequency;
			clip.m_Data = new float[lengthSamples * channels];
			return clip;
		}

		public int samples
		{
			get { return m_Data.Length / m_Channels; }
		}

		public int channels
		{
			get { return m_Channels; }
		}

		public int frequency
		{
			get { return m_Frequency; }
		}

		// Copies the clip's samples from offsetSamples on into data, as far as either goes.
		public bool GetData(float[] data, int offsetSamples)
		{
			int start = offsetSamples * m_Channels;
			int n = Math.Min(data.Length, m_Data.Length - start);
			if (n > 0)
				Array.Copy(m_Data, start, data, 0, n);
			return true;
		}

		// Writes data into the clip from offsetSamples on, lengthening it where needed.
		public bool SetData(float[] data, int offsetSamples)
		{
			int start = offsetSamples * m_Channels;
			if (m_Data.Length < start + data.Length)
				Array.Resize(ref m_Data, start + data.Length);
			Array.Copy(data, 0, m_Data, start, data.Length);
			return true;
		}
	}
}
