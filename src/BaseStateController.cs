/*
 * Stores a unit's base movement speed and pushes speed values into a HumanoidSpeedComponent found
 * in its hierarchy. OnStart caches that component from this object's children and the steering
 * components and ROOTPlayerManager from the root. The speed methods re-fetch humanSpeed when it is
 * still missing. OverrideInitialInitialMoveSpeed changes the base and then applies it through
 * OverrideMoveSpeed, while the empty virtual members are left for subclasses.
 */
using Apex.Steering.Components;
using UnityEngine;

public class BaseStateController : MonoBehaviour {
  public HumanoidSpeedComponent humanSpeed;
  public Apex.Steering.SteerableUnitComponent steerable;
  public SteerForPathComponent steerforpath;
  public float InitialMoveSpeed = 9f;
  public float rollSpeed = 27f;
  public ROOTPlayerManager rootplayermanager;

  /// <summary>
  /// This is not Unity's Start callback, so it only runs when called. humanSpeed is searched under
  /// this object, and the other components under the root.
  /// </summary>
  public void OnStart() {
    this.humanSpeed = ((Component) ((Component) this).transform).GetComponentInChildren<HumanoidSpeedComponent>();
    this.steerforpath = ((Component) ((Component) this).transform.root).GetComponentInChildren<SteerForPathComponent>();
    this.steerable = ((Component) ((Component) this).transform.root).GetComponentInChildren<Apex.Steering.SteerableUnitComponent>();
    this.rootplayermanager = ((Component) ((Component) this).transform.root).GetComponent<ROOTPlayerManager>();
  }

  public virtual void PlayerForceShowUp(bool showup)
  {
  }

  public virtual float currentMoveSpeed() {
    // Re-fetches humanSpeed from this object's children only when the cached one is missing and a
    // child one exists.
    if ((UnityEngine.Object) this.humanSpeed == (UnityEngine.Object) null && (UnityEngine.Object) ((Component) ((Component) this).transform).GetComponentInChildren<HumanoidSpeedComponent>() != (UnityEngine.Object) null)
      this.humanSpeed = ((Component) ((Component) this).transform).GetComponentInChildren<HumanoidSpeedComponent>();
    return this.humanSpeed.runSpeed;
  }

  /// <summary>
  /// With abs true, speed is an absolute value. Otherwise it is a multiplier on InitialMoveSpeed,
  /// so 0.5 with the default 9 gives 4.5 for both walk and run.
  /// </summary>
  public virtual void OverrideMoveSpeed(float speed, bool abs) {
    if ((UnityEngine.Object) this.humanSpeed == (UnityEngine.Object) null)
      this.humanSpeed = ((Component) ((Component) this).transform.root).GetComponentInChildren<HumanoidSpeedComponent>();
    if (abs) {
      this.humanSpeed.walkSpeed = speed;
      this.humanSpeed.runSpeed = speed;
      this.humanSpeed.SetPreferredSpeed(speed);
    } else {
      float num = this.InitialMoveSpeed*speed;
      if ((double) this.humanSpeed.runSpeed != (double) num)
        this.humanSpeed.runSpeed = num;
      if ((double) this.humanSpeed.walkSpeed != (double) num)
        this.humanSpeed.walkSpeed = num;
      this.humanSpeed.SetPreferredSpeed(num);
    }
  }

  /// <summary>
  /// The new base is applied as an absolute speed. For example, abs false with speed 2 and base 9
  /// stores 18 and sets walk and run to 18.
  /// </summary>
  public virtual void OverrideInitialInitialMoveSpeed(float speed, bool abs) {
    if (abs)
      this.InitialMoveSpeed = speed;
    else
      this.InitialMoveSpeed = this.InitialMoveSpeed*speed;
    this.OverrideMoveSpeed(this.InitialMoveSpeed, true);
  }

  public virtual void Roll()
  {
  }
}
