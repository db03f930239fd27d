/*
 * This hides a monster's HUD once the match is finished or the monster is dead. It shows movement
 * and fire markers only for the local player's character. It keeps the body at unit scale whatever
 * outlook arguments are passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterEffectController : BaseEffectController {

    public Slider HUD_HP_Real;
	
	void	Update()
	{
        // A finished match hides the HUD and skips the death check.
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
        {
            if (HUD_CharacterHandler)
            {
                HUD_CharacterHandler.gameObject.SetActive(false);
            }
            return;
        }

		if (HUD_CharacterHandler && baseRootManager)
		{
			if(baseRootManager.characterstatus == FightingCharacterStatus.DEAD || baseRootManager.b_IamReallyDead)
			{
				HUD_CharacterHandler.gameObject.SetActive(false);
			}
		}
	}

	override public void InitialCharacterTargetMesh()
	{
		if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager == baseRootManager)
		{
			this.mesh_MoveTarget.SetActive(true);
			this.mesh_FireTarget.SetActive(true);
		}
		else
		{
			this.mesh_MoveTarget.SetActive(false);
			this.mesh_FireTarget.SetActive(false);
		}
	}


	override public void InitialOutlook(int heroid,int outlookid,float size,string preName)
	{
		baseRootManager.m_CharacterMain.localScale = Vector3.one;
	}
}
