/*
 * Shows a finishing-kill panel with the killer's and victim's names, and picks a kill icon sprite
 * by index.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIPanel_FinishContinueKills : MonoBehaviour
{
    public Text txt_FinisherName;
    public Text txt_FinishedName;
    public Image img_FinishedKillIcon;
    public Sprite[] sprite_ContinueKills;
    public void Initial(string killername, string deathname, int killindex)
    {
        txt_FinisherName.text = killername;
        txt_FinishedName.text = deathname;
        // Out-of-range indexes snap to the ends: with 5 sprites, index 7 shows the last sprite and
        // -1 shows the first.
        killindex = Mathf.Clamp(killindex, 0, sprite_ContinueKills.Length - 1);
        img_FinishedKillIcon.sprite = sprite_ContinueKills[killindex];
    }
}
