/*
 * Fills one unlock card on the grading screen, either for the hero or weapon at a given index of a
 * cup tier's unlock arrays, or as a placeholder.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIItem_GradingCard : MonoBehaviour
{
    public Image img_Icon;
    public Text txt_Name;
    public GameObject IconBkg_1;
    public GameObject IconBkg_2;
    
    public void Refresh(CupListBase m_cupbase, int index, bool ishero, CC_GameManager gamemanager, bool isplaceholder)
    {
        // For a real card the index picks the ID from UnlockHeroID or UnlockWeaponID, and that ID
        // is mapped to a list index for the full-body icon and localized name. A weapon ID of -1
        // leaves the card's previous content in place.
        if (!isplaceholder)
        {
            if (ishero)
            {
                // Only hero cards switch the two background objects; weapon cards leave them as
                // they are.
                if (this.IconBkg_1)
                {
                    this.IconBkg_1.SetActive(true);
                }
                if (this.IconBkg_2)
                {
                    this.IconBkg_2.SetActive(false);
                }
                int i_id = m_cupbase.UnlockHeroID[index];
                this.img_Icon.sprite = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(i_id)]._characterBase.FullBodyIcon;
                this.txt_Name.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(i_id)]._characterBase.FormalName);
            }
            else
            {
                int i_id = m_cupbase.UnlockWeaponID[index];
                if (i_id != -1)
                {
                    this.img_Icon.sprite = gamemanager.weapons[gamemanager.WeaponIndex_To_ListIndex(i_id)]._weaponBase.FullBodyIcon;
                    this.txt_Name.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[gamemanager.WeaponIndex_To_ListIndex(i_id)]._weaponBase.FormalName);
                }
            }
        }
        else
        {
            // Placeholders show dashes, swap the hero background objects the other way, take the
            // sprite from fixed list entries and tint it black at half alpha.
            this.txt_Name.text = "--";
            if (ishero)
            {
                if (this.IconBkg_1)
                {
                    this.IconBkg_1.SetActive(false);
                }
                if (this.IconBkg_2)
                {
                    this.IconBkg_2.SetActive(true);
                }
                this.img_Icon.sprite = gamemanager.characters[0]._characterBase.FullBodyIcon;
            }
            else
            {
                this.img_Icon.sprite = gamemanager.weapons[2]._weaponBase.FullBodyIcon;
            }
            this.img_Icon.color = new Color(0f, 0f, 0f, 0.5f);
        }
    }
}
