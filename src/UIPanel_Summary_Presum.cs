/*
 * Drives a post-battle result popup through up to three pages. ShowResult sets up the win or lose
 * page, the team portraits and a spawned hero model. Each Continue click then moves on: first to
 * the cup/star summary, then to an MVP, assist and kill-streak page, and finally hands off to the
 * main panel's second summary and closes the popup. The two b_ flags record which pages have
 * already been shown. ShowResult must run before BttnClick_Continue, because it stores the game
 * manager, the result flags and the main panel that the later steps use.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab;

public class UIPanel_Summary_Presum : MonoBehaviour
{
    public Popup pop;
    public GameObject vfx_Win;
    public GameObject vfx_Lose;
    public GameObject[] vfxes_Win;
    public GameObject[] vfxes_Lose;
    public GameObject vfx_Mvp;
    public GameObject panel_win;
    public GameObject panel_lose;
    public GameObject panel_Mvp;
    public GameObject panel_Assist;
    public GameObject panel_ContinueKill;
    public GameObject[] m_ContinueKillNum;
	public Image[] img_FullBodyIcon;
	public GameObject heroModel;
    public UISummaryBase PlayerSummary;
    public UIPanel_CupChange panel_CupStarSum;

    bool m_win;
    bool m_mvp;
    bool m_help;
    int m_continuekill;
    UI_PUNMain m_panelmain;

    /// <summary>
    /// True once the cup/star page has been shown or is to be skipped. ShowResult presets it for
    /// every battle type except Cup_3v3, so only that type shows the page.
    /// </summary>
    bool b_showCupStarSum;
    /// <summary>
    /// Set once the medal page has been shown, so the next Continue goes straight to ShowSummary2.
    /// </summary>
    bool b_showMedalSum;

    CC_GameManager gamemanager;

    public void ShowResult(bool win, bool mvp, bool help, int continukill, UI_PUNMain panelmain)
    {
        if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Cup_3v3)
        {
            b_showCupStarSum = true;
        }
        
        // Cached for the hero and weapon lookups in ShowResult and ShowMvp, and for the cup
        // panel's Initial call.
        gamemanager = (CC_GameManager)(FindObjectOfType(typeof(CC_GameManager)));

        m_win = win;
        m_mvp = mvp;
        m_help = help;
        m_continuekill = continukill;
        m_panelmain = panelmain;

        // Every page except win/lose is hidden first, so the popup always opens on the result page
        // and no kill-streak badge is left lit.
        panel_CupStarSum.gameObject.SetActive(false);

        vfx_Mvp.SetActive(false);
        panel_Mvp.SetActive(false);
        panel_Assist.SetActive(false);
        panel_ContinueKill.SetActive(false);
        for (int i = 0; i < m_ContinueKillNum.Length; i++)
        {
            m_ContinueKillNum[i].SetActive(false);
        }

        panel_win.SetActive(win);
        panel_lose.SetActive(!win);
        // The single effects are optional and are tested with Unity's object truthiness, while the
        // arrays are checked for null before looping.
        if (vfx_Win) { vfx_Win.SetActive(win); }
        if (vfx_Lose) { vfx_Lose.SetActive(!win); }
        if (vfxes_Win != null)
        {
			for(int i=0; i < vfxes_Win.Length; i++)
			{
				vfxes_Win[i].SetActive(win);
			}
        }
        if (vfxes_Lose != null)
        {
			for(int i=0; i < vfxes_Lose.Length; i++)
			{
				vfxes_Lose[i].SetActive(!win);
			}
        }

		// All portrait slots are hidden, then one is shown for each friend in the battle result,
		// in order. With 3 friends, slots 0 to 2 get sprites and the rest stay hidden, so the
		// friends list must not be longer than the slot array.
		for (int i=0; i < img_FullBodyIcon.Length ; ++i)
		{
			img_FullBodyIcon[i].gameObject.SetActive (false);
		}

		if (img_FullBodyIcon != null && img_FullBodyIcon.Length > 0)
		{
			for (int j=0; j < PUNSingleton.crrtBattleResult.friends.Count; j++) 
			{
				int id = (int)PUNSingleton.crrtBattleResult.friends[j].Obm_heroId;
				// Hero ids are mapped to positions in gamemanager.characters before that list is
				// indexed.
				int index = gamemanager.CharacterIndex_To_ListIndex(id);
				img_FullBodyIcon[j].gameObject.SetActive(true);
				img_FullBodyIcon[j].sprite = gamemanager.characters [index]._characterBase.FullBodyIcon;
			}
		}

        // Spawns the player's own hero under the heroModel anchor and resets its local transform
        // so it sits exactly on the anchor at unit scale. It then applies the chosen outlook when
        // an Outlook_Manager exists.
        if(heroModel != null)
        {
            int id = (int)PUNSingleton.ObtakingHero;
            int index = gamemanager.CharacterIndex_To_ListIndex(id);
			if(gamemanager.characters[index]._characterBase.prefab)
			{
				GameObject heroObj = GameObject.Instantiate(gamemanager.characters[index]._characterBase.prefab, heroModel.transform.position, heroModel.transform.rotation) as GameObject;
				heroObj.transform.parent = heroModel.transform;
				heroObj.transform.localPosition = Vector3.zero;
				heroObj.transform.localRotation = Quaternion.identity;
				heroObj.transform.localScale = Vector3.one;
				if (Outlook_Manager.instance && heroObj != null)
					Outlook_Manager.instance.Change ((int)PUNSingleton.ObtakingHero, (int)PUNSingleton.ObtakingHeroOutlookId, heroObj.transform, "MESH_Player_");
			}
        }
    }

    /// <summary>
    /// Replaces the win/lose page with the medal page and fills the player card from friends[0].
    /// The kill-streak badge index is the streak minus 3, clamped to the badge array: 3 kills shows
    /// badge 0, 5 kills shows badge 2, and a streak past the last badge keeps showing the last one.
    /// </summary>
    void ShowMvp()
    {
        panel_win.SetActive(false);
        panel_lose.SetActive(false);

        panel_Mvp.SetActive(m_mvp);
        panel_Assist.SetActive(m_help);
        panel_ContinueKill.SetActive(m_continuekill >= 3);
        if(m_continuekill >= 3)
        {
            int num = m_continuekill - 3;
            num = Mathf.Clamp(num, 0, m_ContinueKillNum.Length - 1);
            m_ContinueKillNum[num].SetActive(true);
        }

        vfx_Mvp.SetActive(true);

        PlayerSummary.txt_PlayerName.text = (string)PUNSingleton.crrtBattleResult.friends[0].m_PlayerName;
        // Deaths shown include self-kills, so 4 deaths plus 1 self-kill displays 5.
        PlayerSummary.txt_Deaths.text = ((int)PUNSingleton.crrtBattleResult.friends[0].Obm_Deaths + (int)PUNSingleton.crrtBattleResult.friends[0].Obm_SelfKill).ToString();
        PlayerSummary.txt_Kills.text = ((int)PUNSingleton.crrtBattleResult.friends[0].Obm_Kills).ToString();
        if (PlayerSummary.txt_Helps)
        {
            PlayerSummary.txt_Helps.text = ((int)PUNSingleton.crrtBattleResult.friends[0].Obm_helps).ToString();
        }
        if (PlayerSummary.txt_MaxDistance)
        {
            // The max-distance figure is filled only in TUG mode; in other modes its text object
            // is hidden.
            if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.TUG)
            {
                PlayerSummary.txt_MaxDistance.text = ((int)PUNSingleton.crrtBattleResult.friends[0].Obm_maxDistance).ToString();
            }
            else
            {
				PlayerSummary.txt_MaxDistance.gameObject.SetActive (false);
            }
        }
        PlayerSummary.img_HeroIcon.sprite = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex((int)PUNSingleton.crrtBattleResult.friends[0].Obm_heroId)]._characterBase.Icon;
        // Each of the three weapon slots is updated only when its weapon index maps to a list
        // entry. A result of -1 means the weapon was not found, and that slot keeps its previous
        // sprite.
        if (gamemanager.WeaponIndex_To_ListIndex((int)PUNSingleton.crrtBattleResult.friends[0].m_takingWeapons[0].ObIndex) != -1)
        {
            PlayerSummary.imgs_WeaponIcon[0].sprite = gamemanager.weapons[gamemanager.WeaponIndex_To_ListIndex((int)PUNSingleton.crrtBattleResult.friends[0].m_takingWeapons[0].ObIndex)]._weaponBase.Icon;
        }
        if (gamemanager.WeaponIndex_To_ListIndex((int)PUNSingleton.crrtBattleResult.friends[0].m_takingWeapons[1].ObIndex) != -1)
        {
            PlayerSummary.imgs_WeaponIcon[1].sprite = gamemanager.weapons[gamemanager.WeaponIndex_To_ListIndex((int)PUNSingleton.crrtBattleResult.friends[0].m_takingWeapons[1].ObIndex)]._weaponBase.Icon;
        }
        if (gamemanager.WeaponIndex_To_ListIndex((int)PUNSingleton.crrtBattleResult.friends[0].m_takingWeapons[2].ObIndex) != -1)
        {
            PlayerSummary.imgs_WeaponIcon[2].sprite = gamemanager.weapons[gamemanager.WeaponIndex_To_ListIndex((int)PUNSingleton.crrtBattleResult.friends[0].m_takingWeapons[2].ObIndex)]._weaponBase.Icon;
        }
    }

    /// <summary>
    /// Advances one page per click. The cup/star page comes first if it has not been shown. Next
    /// comes the medal page, but only when the player earned MVP, an assist or a streak of at least
    /// 3. Otherwise the click goes to ShowSummary2 and closes the popup. With no medals, the second
    /// click after the cup page finishes.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Continue()
    {
        if (!b_showCupStarSum)
        {
            panel_CupStarSum.gameObject.SetActive(true);
            panel_CupStarSum.Initial(gamemanager);
            b_showCupStarSum = true;
            return;
        }
        
        if (!b_showMedalSum && b_showCupStarSum)
        {
            if (m_mvp || m_help || m_continuekill >= 3)
            {
                panel_CupStarSum.gameObject.SetActive(false);
                ShowMvp();
                b_showMedalSum = true;
                return;
            }
        }

        m_panelmain.ShowSummary2();
        pop.Close();
    }
}
