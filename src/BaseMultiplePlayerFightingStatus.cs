using UnityEngine;

/// <summary>
/// A fighter's figures in the match, on the fighter's root. BaseRootManager.OnAwake hands it the
/// root; MulitplePlayerFightingStatus derives from it for the Actor rig.
/// </summary>
public class BaseMultiplePlayerFightingStatus : BaseController {
	public MultiplePlayerStatusBase playerstatus = new MultiplePlayerStatusBase();

	public void InitialTakingWeapon(TakingWeaponAttribute[] weapon)//初始化携带武器
	{
		playerstatus.m_takingWeapons = weapon;
	}
}
