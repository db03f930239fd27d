// Stand-in for the Unity engine's namespaces that the scripts name in `using` or barely use
// (components stand-in: no rendering, no sound, state only): UnityEngine.AI, UnityEngine.Purchasing,
// UnityEngine.Analytics (events recorded nowhere) and UnityEngine.Serialization.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
	// No navigation mesh exists here.
	public class NavMeshAgent : Behaviour {}
}

namespace UnityEngine.Purchasing
{
	// Only named in a `using`; no store exists here.
	internal static class PurchasingPlaceholder {}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		// Records nothing.
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName)
		{
			this.oldName = oldName;
		}

		public string oldName { get; private set; }
	}
}
