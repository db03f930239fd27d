/*
 * Drives a character's movement through Apex steering components in its hierarchy and keeps the
 * root manager's moving flag current. Start caches the speed, steering and path components and
 * applies the initial speed, so Update and the stop and move methods need Start to have run first.
 * Each frame, Update halts path steering while the match is not in play or the character is dead.
 * Otherwise it sets the moving flag from the steering velocity and then hands off to
 * Inherit_Update. Speed changes go through OverrideMoveSpeed, which writes walk, run and preferred
 * speed together.
 */
using UnityEngine;
using Apex.Steering.Components;
using Apex.Steering;


public class BaseMovementController : BaseController
{
    #region properties
    private HumanoidSpeedComponent humanSpeed;
    private SteerableUnitComponent steerable;
    private SteerForPathComponent steerforpath;

    [HideInInspector]
    public bool b_facingToAtkTarget;

    [HideInInspector]
    public bool b_facingToMovTarget;

    [HideInInspector]
    public bool b_inRushing;
    public bool b_inJumping;
    #endregion

    #region related methods
    [SerializeField]
    private float initialMoveSpeed = 9f;

    [SerializeField]
    private float rollSpeed = 27f;

    [SerializeField]
    [Header("===============用来调整跳跃滞空时间：数越大，在空中的时间越长，（默认空中时间3秒）")]
    public float jumpInAirTime = 2.0f;
    public float tempJumpDelta = 3.0f;

    public float InitialMoveSpeed
    {
        get
        {
            return initialMoveSpeed;
        }
        set
        {
            initialMoveSpeed = value;
        }
    }
    public float RollSpeed
    {
        get
        {
            return rollSpeed;
        }
        set
        {
            rollSpeed = value;
        }
    }
    public SteerForPathComponent SteerForPath
    {
        get
        {
            return steerforpath;
        }
    }

    void Start()
    {
        // The speed component is searched under this object, while both steering components are
        // searched under the hierarchy root.
        humanSpeed = this.transform.GetComponentInChildren<HumanoidSpeedComponent>();
        steerforpath = this.transform.root.GetComponentInChildren<SteerForPathComponent>();

        steerable = this.transform.root.GetComponentInChildren<SteerableUnitComponent>();

        //move speed cal
        OverrideMoveSpeed(InitialMoveSpeed, true);
    }
    // Update is called once per frame
    void Update()
    {
        // Outside active play, the flag is cleared and the path is stopped every frame, so the
        // unit cannot keep moving during the countdown or after the end.
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.ReadyToStart
            || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown
            || PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
        {
            this.baseRootManager.b_inMoving = false;
            StopSteerable();
            return;
        }

        // is DEAD?
        if (baseRootManager.b_IamReallyDead || baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
        {
            this.baseRootManager.b_inMoving = false;
            StopSteerable();
            return;
        }

        //move check
        if (steerable.actualVelocity.magnitude <= 0.1f)
        {
            // Velocities up to 0.1 count as standing still, so a unit drifting at 0.05 is not
            // treated as moving.
            this.baseRootManager.b_inMoving = false;
        }
        else if (steerable.actualVelocity.magnitude > 0.1f)
        {
            this.baseRootManager.b_inMoving = true;
            // This runs on every frame while the unit is moving, not only when movement starts.
            this.baseRootManager.pessiveskillDetector.CheckPessiveSkill_OnMove();
        }

        Inherit_Update();
    }

    public void DisableSteerComponent()
    {
        // manual controlled target using unity-nav
        steerable.enabled = false;
    }

    public void StopSteerable()
    {
        steerforpath.Stop();
    }

    public float currentArrivalDistance()
    {
        // for skill use to calculate whitch used m2 stop moving..
        return steerforpath.arrivalDistance;
    }

    public virtual void MoveTo(Vector3 pos,bool app)
    {
        steerforpath.MoveTo(pos,app);
    }

    /// <summary>
    /// For boss Only
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="movetype"></param>
    public virtual void MoveTo(Vector3 pos, BossMoveType movetype)
    {
        // nothing
    }

    public virtual float currentMoveSpeed()
    {
        // The lookup is retried only if a component now exists. Otherwise humanSpeed stays null
        // and the read below fails.
        if (!humanSpeed &&
            this.transform.GetComponentInChildren<HumanoidSpeedComponent>())
        {
            humanSpeed = this.transform.GetComponentInChildren<HumanoidSpeedComponent>();
        }
        return (humanSpeed.runSpeed);
    }

    public virtual void OverrideMoveSpeed(float speed,bool abs)
    {
        if(!humanSpeed)
        {
            // This retry searches from the hierarchy root, unlike Start, which searches only under
            // this object.
            humanSpeed = this.transform.root.GetComponentInChildren<HumanoidSpeedComponent>();
        }
            
        if (abs)
        {
            humanSpeed.walkSpeed = speed;
            humanSpeed.runSpeed = speed;
            humanSpeed.SetPreferredSpeed(speed);
        }
        else
        {
            // to avoid error value
            float currSpeed = InitialMoveSpeed * speed;
            // Relative mode always scales the stored initial speed and leaves it unchanged, so
            // factors do not stack. With an initial speed of 9 and a factor of 1.5, walk and run
            // both become 13.5.
            if(humanSpeed.runSpeed != currSpeed)
            {
                humanSpeed.runSpeed = currSpeed;
            }
            if(humanSpeed.walkSpeed != currSpeed)
            {
                humanSpeed.walkSpeed = currSpeed;
            }

            humanSpeed.SetPreferredSpeed(currSpeed);
        }

    }

    /// <summary>
    /// Sets the initial move speed, absolute or as a multiple, and applies it as walk and run speed
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="abs"></param>
    public virtual void OverrideInitialInitialMoveSpeed(float speed, bool abs)
    {
        if(abs)
        {
            this.InitialMoveSpeed = speed;
        }
        else
        {
            // Here the factor is stored, so repeated calls compound. Starting at 9, a factor of 2
            // gives 18, and a second call gives 36.
            this.InitialMoveSpeed = InitialMoveSpeed * speed;
        }
        // The stored value is already final, so it is applied in absolute mode rather than scaled
        // again.
        OverrideMoveSpeed(InitialMoveSpeed, true);
    }

    #endregion
}
