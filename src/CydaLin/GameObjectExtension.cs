using UnityEngine;

namespace CydaLin
{
	public static class GameObjectExtension
	{
		/// <summary>
		/// The component of type T on the object, added first when it has none.
		/// </summary>
		public static T SafeGetComponent<T>(this GameObject go) where T : Component
		{
			T component = go.GetComponent<T>();
			return component ? component : go.AddComponent<T>();
		}
	}
}
