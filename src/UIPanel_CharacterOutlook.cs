/*
 * Lists one hero's outlook items by cloning a template item once for each entry in that hero's
 * outlook table. Each call first destroys the clones from the previous call, so the list holds
 * only the current hero's items.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_CharacterOutlook : MonoBehaviour {
	public UIScrollItem_SelectWeapon itembase;
	public List<UIScrollItem_SelectWeapon> itemlist;
	
	private CC_GameManager gamemanager;
	private bool inz;

    private void Initial() {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
    }
	
	public void RefreshHeroOutlook(int heroID) {
        if(!inz) Initial();

        if(itemlist != null) {
            foreach (UIScrollItem_SelectWeapon item in itemlist)
            {
                Destroy(item.gameObject);
            }
        }
		itemlist.Clear();

		int index = gamemanager.CharacterIndex_To_ListIndex(heroID);
		// A hero with a null or empty outlook table ends up with an empty list.
		if(gamemanager.characters[index]._characterOutlook != null && gamemanager.characters[index]._characterOutlook.Length > 0) {
			foreach (OutlookBase item in gamemanager.characters[index]._characterOutlook)
			{
				// The clone is switched on so it shows even if the template is hidden. SetParent
				// keeps the world transform, so the local scale is reset to one afterwards.
				GameObject go = Instantiate(itembase.gameObject, itembase.transform.position, itembase.transform.rotation);
				go.SetActive(true);
				go.transform.SetParent(itembase.transform.parent);
				go.transform.localScale = Vector3.one;
				UIScrollItem_SelectWeapon itemScroll = go.GetComponent<UIScrollItem_SelectWeapon>();
              	itemScroll.ID = item.ID;
              	go.transform.Find("Icon").GetComponent<Image>().sprite = item.Avatar;
				itemlist.Add(itemScroll);//outfits items
			}
		}
	}
}
