/*
 * Shows a first-blood panel with the killer's and victim's names.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIPanel_FirstBlood : MonoBehaviour
{
    public Text txt_KillerName, txt_DeathName;
    public Image img_Background;
    public Sprite background_friendKill, background_enemyKill;
    public void initial(string killername, string deathname, bool friendkills)
    {
        txt_KillerName.text = killername;
        txt_DeathName.text = deathname;
        // The background sprite depends on whether the kill was a friendly one.
        img_Background.sprite = friendkills ? background_friendKill : background_enemyKill;
    }
}
