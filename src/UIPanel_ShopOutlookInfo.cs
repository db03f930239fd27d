/*
 * Fills a skin info card for a shop product with the hero name, skin name and skin icon, plus a 3D
 * hero model placed under heroModel with the skin applied. Hero and skin are resolved through
 * index lookups on CC_GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_ShopOutlookInfo : MonoBehaviour
{
    public Text txt_HeroName;

    public Text txt_OutlookName;

    public Image img_OutlookIcon;

    public GameObject heroModel;

    public void Initial(CC_GameManager gamemanager, AntiRandomSkinProduct skin)
    {
        // The hero id is the product id divided by 100 with the remainder dropped, e.g. 100105
        // gives hero 1001.
        int heroId = (int)skin.productID / 100;
        int heroListIndex = gamemanager.CharacterIndex_To_ListIndex(heroId);
        int outlookListIndex = gamemanager.OutlookIndex_To_ListIndex(heroId, (int)skin.productID);
        // If either lookup returns -1, nothing on the card is changed.
        if (heroListIndex != -1 && outlookListIndex != -1)
        {
            txt_HeroName.text = gamemanager.characters[heroListIndex]._characterBase.FormalName;
            txt_OutlookName.text = gamemanager.characters[heroListIndex]._characterOutlook[outlookListIndex].FormalName;
            img_OutlookIcon.sprite = gamemanager.characters[heroListIndex]._characterOutlook[outlookListIndex].Avatar;
            if ((bool)gamemanager.characters[heroListIndex]._characterBase.prefab)
            {
                // Each call creates another model under heroModel, and none are removed here.
                // Local position, rotation and scale are reset so the model sits exactly on the
                // anchor before the skin is applied.
                GameObject heroObject = Object.Instantiate(gamemanager.characters[heroListIndex]._characterBase.prefab, heroModel.transform.position, heroModel.transform.rotation);
                heroObject.transform.parent = heroModel.transform;
                heroObject.transform.localPosition = Vector3.zero;
                heroObject.transform.localRotation = Quaternion.identity;
                heroObject.transform.localScale = Vector3.one;
                if ((bool)Outlook_Manager.instance && heroObject != null)
                {
                    Outlook_Manager.instance.Change(heroId, (int)skin.productID, heroObject.transform, "MESH_Player_");
                }
            }
        }
    }
}
