/*
 * Scroll list entry holding an id, an index, a selection flag and display references; its button
 * writes the entry's ID to PUNSingleton.ObtakingHeroOutlookId.
 */
using UnityEngine;
using UnityEngine.UI;
using MAD.IAPSystem;
using MAD.EventDelegator;
using Beebyte.Obfuscator;

public class UIScrollItem_SelectWeapon : MonoBehaviour {

	public int ID;
	public int index;
	public bool selected;

	public GameObject select;
	public GameObject block;
	public GameObject upgrade;
	public GameObject free;
	public GameObject locked;

	public Toggle m_toggle;
	public Image img_Icon;
	public Image img_SelectIcon;
	public Text txt_Level;

	public Text txt_Rentable;

	[SkipRename] public void BttnClick_SelectOutlook()
	{
		PUNSingleton.ObtakingHeroOutlookId =ID;
	}
	
}
