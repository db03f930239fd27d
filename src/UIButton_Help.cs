/*
 * Opens the help panel and shows a tip until the panel has been opened once, with tipsHelpPanel
 * equal to 0 meaning never opened.
 */
using UnityEngine;

public class UIButton_Help : MonoBehaviour {


	public GameObject tip;

	public GameObject helpPanel;

	// Use this for initialization
	public void Start () {
		tip.SetActive (PlayerGuideSingleton.tipsHelpPanel == 0);
	}
	
	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_OpenHelpPanel()
	{
		// While the guide is enabled, clicks are ignored until the guide reaches
		// Guide3_EnterCouResult.
		if(GamePlaySingleton.enableNewPlayerGuide == true && PlayerGuideSingleton.playerGuideStep<NewPlayerGuide.Guide3_EnterCouResult)
			return;

		PlayerGuideSingleton.tipsHelpPanel = 1;
		PlayerGuideSingleton.SetTipsHelpPanel ();
		UIMethods.OpenPopUp (helpPanel, null, true);
		tip.SetActive(PlayerGuideSingleton.tipsHelpPanel == 0);
	}


}
