/*
 * Shows a row of chest icons and names, then opens the chests one at a time as chest-drop popups.
 * Initial copies the ids, fills the icons through the game manager and arms a one-second timer.
 * Update fires the first OpenNextEgg when that timer passes. Each popup receives this panel
 * through Initial, and every further call to OpenNextEgg moves on to the next id. After the last
 * id, it shows the summary cards if a summary panel is assigned, and otherwise closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_EggGroup : MonoBehaviour {
	public Popup m_pop;

	public Image[] img_EggIcon;
	public Text[] txt_EggIcon;

	public GameObject panel_Chest;
	public UIPanel_ShowSummaryCard panel_Summary;
	
	/// <summary>
	/// Zero means disarmed. Update fires only while it is nonzero and already passed, then resets
	/// it so the open happens once.
	/// </summary>
	float timer = 0;
    int[] m_eggid;
    int m_crrteggindex = 0;
    CC_GameManager gamemanager;

	void Update()
	{
		if (Time.time > timer && timer != 0) {
			OpenNextEgg ();
			timer = 0;
		}
	}

    public void Initial(int[] eggid, CC_GameManager gamemanager)
    {
        this.gamemanager = gamemanager;
		m_eggid = new int[eggid.Length];
        for (int a = 0; a < img_EggIcon.Length && a < eggid.Length; a++)
        {
            m_eggid[a] = eggid[a];
            int crrtindex = gamemanager.ChestID_To_EggListIndex(eggid[a]);

            img_EggIcon[a].sprite = gamemanager.chestSpawnInDifference[crrtindex].Icon;
            txt_EggIcon[a].text = gamemanager.chestSpawnInDifference[crrtindex].Name;
        }
        // Restarting at 0 lets the same panel be re-initialised with a new set of chests.
        m_crrteggindex = 0;
		// The first chest opens one second after Initial, not at once.
		timer = Time.time + 1;
    }

    public void OpenNextEgg()
    {
        // Each call opens at most one chest. The call after the last chest ends the sequence.
        if (m_crrteggindex < m_eggid.Length)
        {
            UIPanel_ChestDrop chestdrop = UIMethods.OpenPopUp(panel_Chest, null, false).GetComponent<UIPanel_ChestDrop>();
            chestdrop.ChestSpawnerID = m_eggid[m_crrteggindex];
            chestdrop.Initial(this);
            chestdrop.b_directlyOpen = true;

            m_crrteggindex++;
        }
        else
        {
            if (panel_Summary)
            {
                panel_Summary.ShowCards(gamemanager);
            }
            else
            {
                m_pop.Close();
            }
        }
    }

	#region --- close ---
	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_Close()
	{
		m_pop.Close();
	}
	#endregion
}
