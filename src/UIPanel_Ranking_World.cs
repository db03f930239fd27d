/*
 * Switches a ranking screen between a world-ranking panel and a personal-ranking panel. Each
 * panel's open button is hidden while that panel is shown. Start opens the world view first, and
 * each refresh method reloads the slot controller for one panel.
 */
using UnityEngine;
using Language;

public class UIPanel_Ranking_World : MonoBehaviour
{
    public GameObject panel_worldRanking;
    public GameObject panel_myRanking;
    public GameObject button_worldRanking;
    public GameObject button_myRanking;

    public UnityEngine.UI.Text txt_CountDown;

    public UnityEngine.UI.Text txt_myRanking;
    public WorldRankingSlotController w_slotcontroller;
    public WorldRankingSlotController s_slotcontroller;


    // Use this for initialization
    void Start()
    {
        // Fixes the starting state so exactly one panel and the opposite button are active,
        // whatever the scene had enabled.
        BttnClick_OpenWorldRanking();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void RefreshCountDown()
    {
        txt_CountDown.text = string.Empty;
    }

    public void RefreshWorldRankingController()
    {
        w_slotcontroller.LoadLargeData();
    }
    public void RefreshMyRankingController()
    {
        s_slotcontroller.LoadLargeData();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenWorldRanking()
    {
        panel_worldRanking.SetActive(true);
        panel_myRanking.SetActive(false);
        // Only the button leading to the other panel stays visible.
        button_worldRanking.SetActive(false);
        button_myRanking.SetActive(true);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenMyRanking()
    {
        panel_worldRanking.SetActive(false);
        panel_myRanking.SetActive(true);
        // Mirrors the world-ranking method.
        button_worldRanking.SetActive(true);
        button_myRanking.SetActive(false);
    }


}
