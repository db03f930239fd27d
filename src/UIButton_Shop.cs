/*
 * Opens the shop and shows a tip when the random shop has refreshed.
 */
using UnityEngine;

public class UIButton_Shop : MonoBehaviour {

	public GameObject panel_Shop;

	public GameObject tips_RandomShopRefreshed;
	
	// Update is called once per frame
	void Update () {
		// The tip shows only when the shop has refreshed and either the guide is off or it has
		// reached Guide5_Finished. Because this runs every frame, hiding the tip on click lasts
		// only until the next check.
		tips_RandomShopRefreshed.SetActive (PlayerGuideSingleton.b_RandomShopRefreshed && ((GamePlaySingleton.enableNewPlayerGuide && PlayerGuideSingleton.playerGuideStep == NewPlayerGuide.Guide5_Finished) || !GamePlaySingleton.enableNewPlayerGuide));
	}

	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_OpenShop()
	{
		UIMethods.OpenPopUp (panel_Shop, null, true);
		tips_RandomShopRefreshed.SetActive (false);
	}
}
