/*
 * Sends one onboarding tracking event when a guide-level trigger fires. The point chosen in the
 * Inspector selects the matching GuideLevel method on the TrackingManagerBase found in the scene,
 * and a flag makes each trigger component send at most once.
 */
using UnityEngine;

public class Trigger_SendTrackingData : MonoBehaviour
{
    public NewPlayerTrackingPoint trackingPoint;
    /// <summary>
    /// This flag is set before the tracker lookup. A call that throws after that point is therefore
    /// not retried by later calls.
    /// </summary>
    private bool b_send = false;
    public enum NewPlayerTrackingPoint
    {
        start,
        stepMove_1,
        stepMove_2,
        stepMove_3,
        atk_1,
        atk_2,
        atk_3,
        atk_4,
        atk_5,
        skill_1,
        skill_2,
        skill_3,
        skill_4,
        finish,
    };
    public void SendData()
    {
        if (b_send)
            return;
        b_send = true;
        // A TrackingManagerBase, or a subclass of it, must be active in the scene.
        // FindObjectOfType returns null when none exists, and the method calls below would then
        // throw.
        TrackingManagerBase tracker = (TrackingManagerBase)GameObject.FindObjectOfType(typeof(TrackingManagerBase));
        // Each value maps to one method. For example, atk_3 calls
        // CustomEvent_GuideLevel_StepShoot_3, and skill_2 calls
        // CustomEvent_GuideLevel_DeploySkill_2.
        if (trackingPoint == NewPlayerTrackingPoint.start)
        {
            tracker.CustomEvent_GuideLevel_Start();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.stepMove_1)
        {
            tracker.CustomEvent_GuideLevel_StepMove_1();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.stepMove_2)
        {
            tracker.CustomEvent_GuideLevel_StepMove_2();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.stepMove_3)
        {
            tracker.CustomEvent_GuideLevel_StepMove_3();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.atk_1)
        {
            tracker.CustomEvent_GuideLevel_StepShoot_1();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.atk_2)
        {
            tracker.CustomEvent_GuideLevel_StepShoot_2();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.atk_3)
        {
            tracker.CustomEvent_GuideLevel_StepShoot_3();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.atk_4)
        {
            tracker.CustomEvent_GuideLevel_StepShoot_4();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.atk_5)
        {
            tracker.CustomEvent_GuideLevel_StepShoot_5();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.skill_1)
        {
            tracker.CustomEvent_GuideLevel_DeploySkill_1();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.skill_2)
        {
            tracker.CustomEvent_GuideLevel_DeploySkill_2();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.skill_3)
        {
            tracker.CustomEvent_GuideLevel_DeploySkill_3();
        }
        else if (trackingPoint == NewPlayerTrackingPoint.skill_4)
        {
            tracker.CustomEvent_GuideLevel_DeploySkill_4();
        }
    }
}
