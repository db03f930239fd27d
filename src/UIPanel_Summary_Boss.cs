/*
 * Summary screen for boss matches, extending the multiplayer summary with a boss block.
 * RefreshBossUI scans every player status and, for each whose hero id maps to a boss, fills in the
 * icon, starting HP, kills and boss tier name. Unassigned widgets are skipped, and if several
 * players map to bosses the last one wins.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPanel_Summary_Boss : UIPanel_Summary_Multipleplayer {

    [SerializeField]
    [Header("------------- Boss UI 设置")]
    public BossSummaryBase bossUI;

    public void RefreshBossUI()
    {
        foreach (MultiplePlayerStatusBase s in gameplaymanager.allPlayerStatusList)
        {
            if (gamemagager.BossIndex_To_ListIndex(s.Obm_heroId) != -1)
            {
                int bossArrayListIndex = gamemagager.BossIndex_To_ListIndex(s.Obm_heroId);
                if (bossUI.img_BossIcon)
                {
                    bossUI.img_BossIcon.sprite = gamemagager.bosses[bossArrayListIndex]._bossBase.Icon;
                }
                if(bossUI.t_BossIniHP)
                {
                    bossUI.t_BossIniHP.text = string.Empty + s.Obm_InitialHP;
                }
                if (bossUI.t_BossKills)
                {
                    bossUI.t_BossKills.text = s.Obm_Kills.ToString();
                }
                if (bossUI.t_BossName)
                {
                    bossUI.t_BossName.text = gamemagager.dailyChallenge_Boss[s.Obm_BossTier].BossTierName;
                }
            }
        }
    }
}

/// <summary>
/// Inspector-set boss summary widgets; any of them may be left empty.
/// </summary>
[Serializable]
public class BossSummaryBase
{
    public Image img_BossIcon;
    public Text t_BossName;
    public Text t_BossKills;
    public Text t_BossIniHP;
}
