using UnityEngine;

/// <summary>
/// The robot-control detector of a BaseRootManager fighter; BaseMainController removes it from
/// player-controlled fighters.
/// </summary>
public class BaseRobotAIDetector : BaseDetector {
}
