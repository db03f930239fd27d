/*
 * Shows an escort payload's displacement from its starting distance as two tug-of-war sliders, one
 * for each direction. Reset colours the Min bar, which fills as the current distance drops below
 * the initial one. It gets friend colours for players on the master client's team and enemy
 * colours otherwise, and the Max bar gets the opposite colours. Update scales each bar by the
 * third star distance and lights that bar's three flags as the displacement passes each star
 * threshold.
 */
using UnityEngine;
using UnityEngine.UI;
using CydaLin;

/// <summary>
/// Widgets for one direction of the tug bar; img_Flag and img_Flag_Anim are matched by index, stars
/// 1 to 3.
/// </summary>
[System.Serializable]
public class UITug_Base
{
    public Slider slider;
    public Image[] img_Flag;
    public Tweener[] img_Flag_Anim;

    public Image img_Background;
    public Image img_Fill;
    public Image img_Handle;
}

public class UIPanel_Tug : MonoBehaviour
{
    public UITug_Base TugUI_Max;
    public UITug_Base TugUI_Min;

    [SerializeField][Header("友军颜色，背景例如滑条")]
    public Color color_Friend_Background;
    [SerializeField][Header("友军颜色，前景")]
    public Color color_Friend_Forground;
    [SerializeField][Header("敌军颜色，背景例如滑条")]
    public Color color_Enemy_Background;
    [SerializeField][Header("敌军颜色，前景")]
    public Color color_Enemy_Forground;

    GameMaster_EscortLevel gamemaster;

    UICanvas_JFB UICanvas_JFB;

    Color color_max_background;
    Color color_max_foreground;
    Color color_min_background;
    Color color_min_foreground;
    public UIPennonFlag[] flagUI = new UIPennonFlag[3];

    void Start()
    {
        gamemaster = (GameMaster_EscortLevel)FindObjectOfType(typeof(GameMaster_EscortLevel));
        Reset();
    }

    /// <summary>
    /// Puts both bars at zero, with white flags and stopped animations. Unity also calls a method
    /// with this name in the editor when the component is added or reset.
    /// </summary>
    void Reset()
    {
        color_min_background = PUNSingleton.OblocalPlayerTeamIndex == PUNSingleton.ObMasterClientTeamIndex ? color_Friend_Background : color_Enemy_Background;
        color_min_foreground = PUNSingleton.OblocalPlayerTeamIndex == PUNSingleton.ObMasterClientTeamIndex ? color_Friend_Forground : color_Enemy_Forground;
        color_max_background = PUNSingleton.OblocalPlayerTeamIndex == PUNSingleton.ObMasterClientTeamIndex ? color_Enemy_Background : color_Friend_Background;
        color_max_foreground = PUNSingleton.OblocalPlayerTeamIndex == PUNSingleton.ObMasterClientTeamIndex ? color_Enemy_Forground : color_Friend_Forground;

        TugUI_Max.slider.value = 0f;
        TugUI_Max.img_Fill.color = color_max_background;
        TugUI_Max.img_Handle.color = color_max_background;
        TugUI_Max.img_Background.color = color_max_background;

        for (int i = 0; i < TugUI_Max.img_Flag.Length; i++)
        {
            TugUI_Max.img_Flag[i].color = Color.white;
            // The animated object's own Image is pre-coloured with the foreground colour, so
            // enabling the tweener later shows that side's colour.
            TugUI_Max.img_Flag_Anim[i].gameObject.GetComponent<Image>().color = color_max_foreground;
            TugUI_Max.img_Flag_Anim[i].enabled = false;
        }
        

        TugUI_Min.slider.value = 0f;
        TugUI_Min.img_Fill.color = color_min_background;
        TugUI_Min.img_Handle.color = color_min_background;
        TugUI_Min.img_Background.color = color_min_background;

        for (int i = 0; i < TugUI_Min.img_Flag.Length; i++)
        {
            TugUI_Min.img_Flag[i].color = Color.white;
            TugUI_Min.img_Flag_Anim[i].gameObject.GetComponent<Image>().color = color_min_foreground;
            TugUI_Min.img_Flag_Anim[i].enabled = false;
        }
    }

    void Update()
    {
        // Equal distances change nothing, and the bar on the side that is no longer moving keeps
        // its last value.
        if (gamemaster.ObcrrtDistance < gamemaster.ObinitialDistance)
        {
            // Fraction of the way to the third star; multiplying by 1f keeps the division
            // floating-point even for integer distances. For example, initial 100, current 70 and
            // Obdis_Star_3 60 give 30 / 60 = 0.5.
            TugUI_Min.slider.value = (gamemaster.ObinitialDistance - gamemaster.ObcrrtDistance) * 1f / gamemaster.Obdis_Star_3;


            // Only the highest threshold reached is lit in each frame. Flags lit earlier stay lit
            // because nothing turns them off, but a jump straight past star 3 lights only index 2.
            // With stars at 20, 40 and 60, a displacement of 30 lights index 0.
            if (gamemaster.ObinitialDistance - gamemaster.ObcrrtDistance >= gamemaster.Obdis_Star_3)
            {
                TugUI_Min.img_Flag_Anim[2].enabled = true;
                TugUI_Min.img_Flag[2].color = color_min_foreground;
            }
            else if (gamemaster.ObinitialDistance - gamemaster.ObcrrtDistance >= gamemaster.Obdis_Star_2)
            {
                TugUI_Min.img_Flag_Anim[1].enabled = true;
                TugUI_Min.img_Flag[1].color = color_min_foreground;
            }
            else if (gamemaster.ObinitialDistance - gamemaster.ObcrrtDistance >= gamemaster.Obdis_Star_1)
            {
                TugUI_Min.img_Flag_Anim[0].enabled = true;
                TugUI_Min.img_Flag[0].color = color_min_foreground;
            }
        }
        else if (gamemaster.ObcrrtDistance > gamemaster.ObinitialDistance)
        {
            // Mirror of the Min branch, for a current distance above the initial one.
            TugUI_Max.slider.value = (gamemaster.ObcrrtDistance - gamemaster.ObinitialDistance) * 1f / gamemaster.Obdis_Star_3;

            if (gamemaster.ObcrrtDistance - gamemaster.ObinitialDistance >= gamemaster.Obdis_Star_3)
            {
                TugUI_Max.img_Flag_Anim[2].enabled = true;
                TugUI_Max.img_Flag[2].color = color_max_foreground;
            }
            else if (gamemaster.ObcrrtDistance - gamemaster.ObinitialDistance >= gamemaster.Obdis_Star_2)
            {
                TugUI_Max.img_Flag_Anim[1].enabled = true;
                TugUI_Max.img_Flag[1].color = color_max_foreground;
            }
            else if (gamemaster.ObcrrtDistance - gamemaster.ObinitialDistance >= gamemaster.Obdis_Star_1)
            {
                TugUI_Max.img_Flag_Anim[0].enabled = true;
                TugUI_Max.img_Flag[0].color = color_max_foreground;
            }
        }
    }
}
