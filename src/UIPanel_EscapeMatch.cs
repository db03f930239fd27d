/*
 * Match lobby popup. The single-match button writes the chosen mode into PUNSingleton, resets
 * three empty weapon and hero-skill slots, and loads the next level named by the game manager. The
 * game manager is looked up in Start, so the buttons rely on Start having run. The team-match
 * button does nothing. The rule panel is toggled by its own open and close buttons, and closing
 * hands off through Close_AutoOpenOtherCanvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIPanel_EscapeMatch : MonoBehaviour {
    public Popup m_pop;
    public GameObject panel_Rule;

    public Text txt_BttleNum;
    public Text txt_WinNum;
    public Text txt_KillsNum;

    CC_GameManager gamemanager;

	// Use this for initialization
	void Start () {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
	}

    [Beebyte.Obfuscator.SkipRenameAttribute]
    #region --- SingleMatch ---
    public void BttnClick_SingleMatch() 
    {
        // These three static settings describe the match for the scene that loads next.
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Escape_ChickenDinner;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.ESCAPE;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._6VX;

        string nextlevelname = gamemanager.GetNextLevelName();

		// Each press replaces both lists with three fresh default entries, discarding any previous
		// picks.
		PUNSingleton.esp_TakingWeaponList = new TakingWeaponAttribute[3];
		PUNSingleton.esp_TakingHeroSkillList = new TakingHeroSkillAttribute[3];
		for (int a = 0; a < 3; a++) {
			PUNSingleton.esp_TakingWeaponList [a] = new TakingWeaponAttribute ();
			PUNSingleton.esp_TakingHeroSkillList [a] = new TakingHeroSkillAttribute ();
		}

		// Loaded last, so all the static state above is already set when the new scene starts.
		SceneManager.LoadScene (nextlevelname);
    }
    #endregion

    [Beebyte.Obfuscator.SkipRenameAttribute]
    #region --- TeamMatch ---
    public void BttnClick_TeamMatch() 
    {
    }
    #endregion

    [Beebyte.Obfuscator.SkipRenameAttribute]
	#region --- Rule Panel ---
    public void BttnClick_OpenMatchRule()
    {
        panel_Rule.SetActive(true);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseMatchRule()
    {
        panel_Rule.SetActive(false);
    }
    #endregion

    [Beebyte.Obfuscator.SkipRenameAttribute]
    #region --- close ---
    public void BttnClick_Close()
    {
        m_pop.Close_AutoOpenOtherCanvas();
    }
    #endregion
}
