// Stand-in for Photon PUN classic 1.x and Photon Chat (not served on NuGet): the ExitGames.Client.Photon
// types the files use. Everything runs locally, in the process; nothing goes over a network.
namespace ExitGames.Client.Photon
{
	/// <summary>Photon's property table: a System.Collections.Hashtable (a missing key reads as null).</summary>
	public class Hashtable : System.Collections.Hashtable
	{
	}

	public enum ConnectionProtocol : byte
	{
		Udp = 0,
	}

	public enum DebugLevel : byte
	{
		ERROR = 1,
	}

	/// <summary>Traffic counters of the connection. All traffic stays in the process, so no packet is counted.</summary>
	public class TrafficStats
	{
		public int TotalPacketBytes { get { return 0; } }
	}
}
