/*
 * Shows the arena tier names and icons from the game manager, dimming every tier above the highest
 * one the player has reached in an open ranking mode. Start finds the game manager and then calls
 * Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_JJCTier : MonoBehaviour {
    public GameObject panel_TierDetails;
    public Text[] txt_S;
    public Image[] img_Icon;
    CC_GameManager gamemanager;

    private void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        Refresh();
    }

    public void Refresh()
    {
        // -1 dims every icon. When both modes are open, the 2v2 maxtier overrides the 1v2 one: 1v2
        // at 3 and 2v2 at 1 gives 1.
        int crrtTier = -1;
        if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null)
        {
         if((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open==1)
                crrtTier = (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.maxtier;
        }
        if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null)
        {
            if ((int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 1)
                crrtTier = (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.maxtier;
        }

        // txt_S, img_Icon and JJCTiers share indexes, so the other two need at least as many
        // entries as txt_S.
        for (int i = 0; i < txt_S.Length; i++) 
        {
            // Only the alpha is lowered, to 0.4: with crrtTier 2, indexes 3 and above are dimmed.
            if (i > crrtTier) 
            {
                img_Icon[i].color = new Color(img_Icon[i].color.r, img_Icon[i].color.g, img_Icon[i].color.b, 0.4f);
            }
            txt_S[i].text = gamemanager.JJCTier.JJCTiers[i].formalName;
            img_Icon[i].sprite = gamemanager.JJCTier.JJCTiers[i].tierIcon;
        }
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_TierDetials(int tier) 
    {

    }

}
