/*
 * Holds the hero and weapon selection sub-panels and makes sure only one of them is shown.
 */
using UnityEngine;

public class UIPanel_GO : MonoBehaviour {
    public Popup m_pop;
    public UIPanel_GO_SelectHero panel_SelectHero;
    public UIPanel_GO_SelectWeapon panel_SelectWeapon;

    public CC_GameManager gamemanager;

	// Use this for initialization
	void Start () {
        // Uses an inspector-assigned manager if one is set, and only searches the scene otherwise.
        if (!gamemanager)
        {
			gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        }
        // Both sub-panels get this controller before the hero panel is shown.
        panel_SelectHero.Initial(this);
        panel_SelectWeapon.Initial(this);

        ShowHeroPanel();
    }

    public void ShowHeroPanel()
    {
        panel_SelectHero.gameObject.SetActive(true);
        panel_SelectWeapon.gameObject.SetActive(false);
    }

    public void ShowWeaponPanel()
    {
        panel_SelectHero.gameObject.SetActive(false);
        panel_SelectWeapon.gameObject.SetActive(true);
        // Refresh runs after activation, each time the weapon panel is opened.
        panel_SelectWeapon.Refresh();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    #region --- exit ---
    public void BttnClick_Exit()
    {
        m_pop.Close_AutoOpenOtherCanvas();
    }
    #endregion
}
