using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the program as GameStart does (the scene setups registered, scene 0 loaded), with a fresh save folder,
/// and steps frames. Tests then act through the scene's own components, as its buttons do.
/// </summary>
public static class GameFixture
{
	public static readonly List<string> Log = new List<string>();
	static bool s_Hooked;

	public static void Boot(int frames = 3)
	{
		Photon_Disconnect();
		CloseBrokerLinks();
		EngineHost.Reset();
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "gametest_" + System.Guid.NewGuid().ToString("N"));
		Log.Clear();
		if (!s_Hooked) { EngineHost.LogMessage += m => { lock (Log) Log.Add(m); }; s_Hooked = true; }
		GameStart.RegisterScenes();
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		EngineHost.Step(frames);
	}

	/// <summary>
	/// A new start of the program has no earlier start's broker links: they close, and what their threads received
	/// (ServerSingleton.rmqThreadList, which the next client reads) goes with them.
	/// </summary>
	static void CloseBrokerLinks()
	{
		foreach (RabbitMQClient client in Object.FindObjectsOfType<RabbitMQClient>())
			foreach (string field in new[] { "conn", "conn_chat" })
			{
				RabbitMQ.Client.IConnection link = (RabbitMQ.Client.IConnection)typeof(RabbitMQClient).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(client);
				if (link != null && link.IsOpen)
					link.Close(2000);
			}
		ServerSingleton.rmqThreadList = null;
	}

	public static void LoadScene(string name, int frames = 3)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(name);
		EngineHost.Step(frames);
	}

	public static T Find<T>() where T : Object
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}

	public static CC_GameManager Gm
	{
		get { return Find<CC_GameManager>(); }
	}

	/// <summary>Runs frames until the condition holds, pacing real time so that server replies can arrive.</summary>
	public static bool StepUntil(System.Func<bool> condition, float seconds = 10f)
	{
		System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
		while (sw.Elapsed.TotalSeconds < seconds)
		{
			if (condition()) return true;
			EngineHost.Step(1);
			System.Threading.Thread.Sleep(10);
		}
		return condition();
	}

	static void Photon_Disconnect()
	{
		if (!PhotonNetwork.connected) return;
		PhotonNetwork.Disconnect();
		EngineHost.Step(1);
	}
}
