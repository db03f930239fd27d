using UnityEngine;

/// <summary>
/// Turret of a BaseRootManager fighter, the sibling of TurretHandler. With follow set, the turret
/// is kept at follow's position plus offset (turned into follow's space); without it, offset keeps
/// the turret's resting Euler angles. The per-step pose is the subclasses' Inherit_FixedUpdate.
/// </summary>
public class BaseTurretHandler : BaseController {
	[SerializeField]
	[Header("如果不想P给某个物体，可以用下面两个属性来做跟踪和位置偏移；如果已经p给某个物体，则不需要填写下面两个")]
	public Transform follow;
	public Vector3 offset;
	public Transform m_Target;//攻击目标

	void Start () {
		if (follow) {
			Vector3 worldoffset = follow.transform.TransformDirection(offset);
			transform.position = follow.transform.position + worldoffset;
		} else {
			offset = transform.localRotation.eulerAngles;
		}
		Inherit_Start ();
	}

	void Update () {
		Inherit_Update ();
	}

	void FixedUpdate () {
		Inherit_FixedUpdate ();
	}
}
