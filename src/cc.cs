using UnityEngine;

/// <summary>
/// Short logging helper.
/// </summary>
public static class cc
{
	public static void error(string message)
	{
		Debug.LogError(message);
	}
}
