/*
 * Writes the given name into the revenge panel's text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_RevengeState : MonoBehaviour
{
    public Text txt_RevengDeathName;
    public void Initial(string deathname)
    {
        this.txt_RevengDeathName.text = deathname;
    }
}
