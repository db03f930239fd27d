using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The AI robots of the battle being set up, the targets every robot of a side goes after first,
/// and the side of the map each side's robots patrol (1 or -1, 0 for no preference).
/// </summary>
public class AIManagerSingleton
{
	public static AIManager AI;
	public static List<Transform> AI_StrongTarget_Friend;
	public static List<Transform> AI_StrongTarget_Enemy;
	public static int AI_PatrolPointZone_Friend;
	public static int AI_PatrolPointZone_Enemy;
}
