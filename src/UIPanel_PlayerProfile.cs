/*
 * Two-tab profile panel that shows either the base profile or the battle history, never both, and
 * opens on the base profile at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class UIPanel_PlayerProfile : MonoBehaviour
{
    public GameObject panel_BaseProfile;
    public GameObject panel_BattleHistory;

    void Start()
    {
        BttnClick_OpenBaseProfile();
    }

    void CloseAllPanel()
    {
        panel_BaseProfile.SetActive(false);
        panel_BattleHistory.SetActive(false);
    }

    [SkipRename]
    public void BttnClick_OpenBaseProfile()
    {
        // Hiding both panels first leaves exactly one visible, whichever tab was open before.
        CloseAllPanel();
        panel_BaseProfile.SetActive(true);
    }
    [SkipRename]
    public void BttnClick_OpenBattleHistory()
    {
        CloseAllPanel();
        panel_BattleHistory.SetActive(true);
    }
}
