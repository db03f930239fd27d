/*
 * Sets the new-message badge at Start and then opens the system-message view. It is the only
 * sub-panel, so CloseAllPanel just hides it before reopening.
 */
using UnityEngine;

public class UIPanel_Email : MonoBehaviour {
	public GameObject tips_NewSystemMsg;

	public GameObject panel_SystemMsg;
	
	void Start () {
        RefreshTips();
		
        BttnClick_OpenSystemMsg();
	}

    public void RefreshTips()
    {
        // The availability check runs twice: once for the guide flag and once for this panel's
        // badge.
        PlayerGuideSingleton.b_NewMessageOnButton = ActiveEventSingleton.CheckNewSystemMessageAvailable();
        tips_NewSystemMsg.SetActive(ActiveEventSingleton.CheckNewSystemMessageAvailable());
    }

	private void CloseAllPanel()
	{
		panel_SystemMsg.SetActive(false);
	}

	#region --- Btn Click Event ---
	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_OpenSystemMsg()
	{
		CloseAllPanel();

		panel_SystemMsg.SetActive(true);

	}
	#endregion

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_RefreshTips()
    {
        // Refreshes the global menu tips and their animation, not this panel's own badge.
        MenuTips.RefreshTips();
        MenuTips.RefreshFlyingAnim();
    }
}
