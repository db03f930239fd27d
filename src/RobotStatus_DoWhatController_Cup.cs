using UnityEngine;

/// <summary>
/// Robot behavoiur Logic.
/// The Robot mean NPC and AI.
/// </summary>
public class RobotStatus_DoWhatController_Cup : RobotStatus_DoWhatController {

}
