/*
 * Moves the boss in two scripted ways, a timed jump arc toward a point or a straight rush at its
 * attack target, instead of normal steering. MoveTo picks the mode and sets the state flags and
 * jump parameters. Inherit_Update then advances the active motion each frame and keeps steering
 * stopped while it runs.
 */
using UnityEngine;
using Photon;

public class BossMovementController : BaseMovementController
{
    Vector3 v_jumpTargetPosition;
    float jumpSpeedHorizontal;
    float jumptimer;
    public override void Inherit_Update()
    {
        if (b_inJumping)
        {
            // During a jump the moving-target marker is shown at ground level (y = 0) under the
            // landing point. It is hidden otherwise.
            baseRootManager.m_MovingTarget.gameObject.SetActive(true);
            baseRootManager.m_MovingTarget.position = new Vector3(v_jumpTargetPosition.x, 0, v_jumpTargetPosition.z);
            StopSteerable();
            baseRootManager.m_CharacterMain.LookAt(new Vector3(v_jumpTargetPosition.x, baseRootManager.m_CharacterMain.position.y, v_jumpTargetPosition.z));
            jumptimer += Time.deltaTime;
            // Vertical speed falls linearly, so the boss rises, peaks and falls. For example, with
            // jumpInAirTime 2 it starts at 1, is 0 at 1 s, and is -1 at 2 s.
            float verticalSpeed = jumpInAirTime / 2 - jumptimer;
            // Both parts are scaled by Time.deltaTime, the vertical one also by tempJumpDelta. The
            // forward part moves along the facing set by LookAt just above.
            baseRootManager.m_CharacterMain.Translate(new Vector3(0, verticalSpeed * tempJumpDelta * Time.deltaTime, jumpSpeedHorizontal * Time.deltaTime));
        }
        else
        {
            baseRootManager.m_MovingTarget.gameObject.SetActive(false);
        }

        if (b_inRushing)
        {
            StopSteerable();
            // A rush keeps the heading MoveTo set and moves straight forward at currentMoveSpeed
            // each frame.
            baseRootManager.m_CharacterMain.Translate(new Vector3(0, 0, currentMoveSpeed() * Time.deltaTime));
        }

    }
    public override void MoveTo(Vector3 position, BossMoveType movetype)
    {
        baseRootManager.m_MovingTarget.position = new Vector3(position.x, 0, position.z);
        if (movetype == BossMoveType.Jump)
        {
            baseRootManager.m_FacingMain.localRotation = Quaternion.identity;
            jumptimer = 0;
            b_inJumping = true;
            v_jumpTargetPosition = position;
            // Horizontal speed is chosen so the straight-line distance is covered in
            // jumpInAirTime. For example, 10 units over 2 s gives 5 units per second.
            jumpSpeedHorizontal = Vector3.Distance(baseRootManager.m_CharacterMain.position, position) / jumpInAirTime;
        }
        else if (movetype == BossMoveType.Rush)
        {
            StopSteerable();
            b_inRushing = true;
            baseRootManager.m_FacingMain.localRotation = Quaternion.identity;
            // Requires AttakTargetRoot to be set. The boss turns to the target once, at its own
            // height, and does not turn again during the rush.
            baseRootManager.m_CharacterMain.LookAt(new Vector3(baseRootManager.AttakTargetRoot.m_CharacterMain.transform.position.x, baseRootManager.m_CharacterMain.position.y, baseRootManager.AttakTargetRoot.m_CharacterMain.transform.position.z));
        }
    }
}
