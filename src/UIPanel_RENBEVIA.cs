/*
 * Drives a kill-score panel. ShowScore writes friendly and enemy kill counts into text fields that
 * may be left unassigned, and ShowStar turns a kill count into star progress. Start empties every
 * star and hides its animation object, so stars begin blank before any ShowStar call. ShowStar
 * reads the chosen game mode and team size from PUNSingleton. It divides kills by that team size's
 * per-star kill count to find which star to fill partly or fully.
 */
using UnityEngine;
using UnityEngine.UI;
using CydaLin;
public class UIPanel_RENBEVIA : MonoBehaviour
{
    public Text txt_friendKill, txt_enemyKill;
    /// <summary>
    /// Parallel arrays: anim_Stars needs at least as many entries as img_Stars, since Start and
    /// ShowStar index both with the same star index.
    /// </summary>
    public Image[] img_Stars;
    public Tweener[] anim_Stars;
    void Start()
    {
        for (int i = 0; i < img_Stars.Length; i++)
        {
            img_Stars[i].fillAmount = 0;
            anim_Stars[i].gameObject.SetActive(false);
        }
    }
    public void ShowScore(int friendkills, int enemykills)
    {
        // Unity's bool conversion skips a text field that is unassigned or destroyed.
        if (txt_friendKill) txt_friendKill.text = friendkills.ToString();
        if (txt_enemyKill) txt_enemyKill.text = enemykills.ToString();
    }
    /// <summary>
    /// Each star stands for a fixed number of kills taken from the setting for the team size. Only
    /// RENBEVIA and LANDLORD modes fill stars.
    /// </summary>
    public void ShowStar(int kills)
    {
        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.RENBEVIA || PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.LANDLORD)
        {
            // Each team-size branch repeats the same calculation with its own setting. Team sizes
            // not listed leave the stars unchanged.
            if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1V1 || PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vAI)
            {
                for (int i = 0; i < img_Stars.Length; i++)
                {
                    // In 1v1 and 1vAI a partial fill happens only when the remainder is exactly 1.
                    // With a per-star count of 3, kills 4 sets star 1 to 1/3, while kills 5
                    // changes nothing. Kills past the last star match no index and are ignored.
                    if ((kills % PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar) == 1 && i == kills / PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar)
                    {
                        img_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar)].fillAmount = (kills * 1.0f % PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar) / PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar;
                    }
                    else if ((kills % PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar) == 0 && i == (kills / PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar) - 1 && img_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar) - 1].fillAmount != 1)
                    {
                        // On an exact multiple, the previous star is filled and its animation
                        // object is shown. The fillAmount check stops a repeat at the same total
                        // from showing it again. Kills 0 gives index -1, which the i test rejects
                        // before the array is read.
                        img_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar) - 1].fillAmount = 1;
                        anim_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar) - 1].gameObject.SetActive(true);
                    }
                }
            }
            else if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._2V2 || PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vX)
            {
                for (int i = 0; i < img_Stars.Length; i++)
                {
                    // Here any nonzero remainder fills partly: with a per-star count of 4, kills 6
                    // sets star 1 to 0.5.
                    if ((kills % PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar) != 0 && i == kills / PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar)
                    {
                        img_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar)].fillAmount = (kills * 1.0f % PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar) / PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar;
                    }
                    else if ((kills % PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar) == 0 && i == (kills / PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar) - 1 && img_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar) - 1].fillAmount != 1)
                    {
                        img_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar) - 1].fillAmount = 1;
                        anim_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar) - 1].gameObject.SetActive(true);
                    }
                }
            }
            else if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._3V3)
            {
                for (int i = 0; i < img_Stars.Length; i++)
                {
                    // Same rule, using the 3v3 per-star count.
                    if ((kills % PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_1stStar) != 0 && i == kills / PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_1stStar)
                    {
                        img_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_1stStar)].fillAmount = (kills * 1.0f % PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_1stStar) / PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_1stStar;
                    }
                    else if ((kills % PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_1stStar) == 0 && i == (kills / PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_1stStar) - 1 && img_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_1stStar) - 1].fillAmount != 1)
                    {
                        img_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_1stStar) - 1].fillAmount = 1;
                        anim_Stars[(int)(kills / PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_1stStar) - 1].gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
