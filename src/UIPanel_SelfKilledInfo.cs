/*
 * Fills the killed-by panel with the killer's name, weapon name and icon sprite passed to Initial,
 * overwriting earlier values.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_SelfKilledInfo : MonoBehaviour
{
    public Text txt_KillerName;
    public Text txt_KillerWeaponName;
    public Image img_KillerIcon;
    public void Initial(string killername, Sprite icon, string weaponname)
    {
        this.txt_KillerName.text = killername;
        this.txt_KillerWeaponName.text = weaponname;
        this.img_KillerIcon.sprite = icon;
    }
}
