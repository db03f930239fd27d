/*
 * Shows escort progress in two ways. A marker moves along the panel, and two sliders track
 * distance: e_min fills as the current distance drops below the initial distance, e_max as it
 * rises above it. Each slider has three star markers placed at the level's star distances. Start
 * finds the escort level master and, when one exists, the team score canvas, which is told about
 * every star reached. Update recomputes progress every frame; stars are only lit, never darkened.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Escort : MonoBehaviour
{
    public RectTransform mover;
    /// <summary>
    /// e_min's markers get negative x and e_max's positive x, so the two bars grow outward from the
    /// centre.
    /// </summary>
    public EscortUISlider e_min, e_max;

    private GameMaster_EscortLevel gamemaster;
    private UICanvas_JFB UICanvas_JFB;
    
    void Start()
    {
        gamemaster = (GameMaster_EscortLevel)FindObjectOfType(typeof(GameMaster_EscortLevel));
        // The canvas is optional. Without it, reaching a star only lights the slider marker.
        if (FindObjectOfType(typeof(UICanvas_JFB)))
        {
            UICanvas_JFB = (UICanvas_JFB)FindObjectOfType(typeof(UICanvas_JFB));
            UICanvas_JFB.InitialTeams();
        }
        Inz();
    }

    void Inz()
    {
        e_min.B_1.GetComponent<UIEscortStarHandler>().LightDown();
        e_min.B_2.GetComponent<UIEscortStarHandler>().LightDown();
        e_min.B_3.GetComponent<UIEscortStarHandler>().LightDown();
        e_max.B_1.GetComponent<UIEscortStarHandler>().LightDown();
        e_max.B_2.GetComponent<UIEscortStarHandler>().LightDown();
        e_max.B_3.GetComponent<UIEscortStarHandler>().LightDown();

        e_min.slider.value = 0f;
        e_max.slider.value = 0f;

        // Each marker's x is its star distance as a fraction of the third star's distance, times
        // the slider width. For example, with star 1 at 50, star 3 at 200 and width 300, star 1
        // sits at -75 on e_min and +75 on e_max.
        e_min.B_1.localPosition = new Vector3(-((float)gamemaster.Obdis_Star_1 / (float)gamemaster.Obdis_Star_3) * e_min.slider.GetComponent<RectTransform>().rect.width, e_min.B_1.localPosition.y, 0);
        e_min.B_2.localPosition = new Vector3(-((float)gamemaster.Obdis_Star_2 / (float)gamemaster.Obdis_Star_3) * e_min.slider.GetComponent<RectTransform>().rect.width, e_min.B_2.localPosition.y, 0);
        e_max.B_1.localPosition = new Vector3(((float)gamemaster.Obdis_Star_1 / (float)gamemaster.Obdis_Star_3) * e_max.slider.GetComponent<RectTransform>().rect.width, e_max.B_1.localPosition.y, 0);
        e_max.B_2.localPosition = new Vector3(((float)gamemaster.Obdis_Star_2 / (float)gamemaster.Obdis_Star_3) * e_max.slider.GetComponent<RectTransform>().rect.width, e_max.B_2.localPosition.y, 0);
    }

    void Update()
    {
        // A change equal to the third star's distance, in either direction, moves the marker half
        // the panel width from its start. For example, with initial 100, current 150, star 3 at
        // 200 and width 800: 50 / 400 * 800 = 100.
        mover.localPosition = new Vector3(((float)gamemaster.ObcrrtDistance - (float)gamemaster.ObinitialDistance) / ((float)gamemaster.Obdis_Star_3 * 2) * GetComponent<RectTransform>().rect.width, this.mover.localPosition.y, 0);

        // When the current distance equals the initial distance, neither slider changes.
        if ((float)gamemaster.ObcrrtDistance < (float)gamemaster.ObinitialDistance)
        {
            float minProgress = ((float)gamemaster.ObinitialDistance - (float)gamemaster.ObcrrtDistance) / (float)gamemaster.Obdis_Star_3;
            // The comparison is taken before the slider is updated, so stars are checked only on
            // frames where progress grew. Moving back lights or reports nothing.
            bool minAdvanced = e_min.slider.value < minProgress;
            e_min.slider.value = minProgress;

            if (minAdvanced)
            {
                // The highest star reached is tested first, so each advancing frame lights and
                // reports at most one star.
                if ((float)gamemaster.ObinitialDistance - (float)gamemaster.ObcrrtDistance >= (float)gamemaster.Obdis_Star_3)
                {
                    e_min.B_3.GetComponent<UIEscortStarHandler>().LightUp();//ministate
                    if (UICanvas_JFB)
                    {
                        // Lost distance scores for the master client's team. If the local player
                        // is on that team, the star is shown as a friend star, otherwise as an
                        // enemy star. The arguments 0, 1 and 2 stand for stars 1, 2 and 3.
                        if (PUNSingleton.OblocalPlayerTeamIndex == PUNSingleton.ObMasterClientTeamIndex)
                            UICanvas_JFB.RefreshFriend_Stars_(2);
                        else
                            UICanvas_JFB.RefreshEnemy_Stars_(2);
                    }
                }
                else if ((float)gamemaster.ObinitialDistance - (float)gamemaster.ObcrrtDistance >= (float)gamemaster.Obdis_Star_2)
                {
                    e_min.B_2.GetComponent<UIEscortStarHandler>().LightUp();//ministate
                    if (UICanvas_JFB)
                    {
                        if (PUNSingleton.OblocalPlayerTeamIndex == PUNSingleton.ObMasterClientTeamIndex)
                            UICanvas_JFB.RefreshFriend_Stars_(1);
                        else
                            UICanvas_JFB.RefreshEnemy_Stars_(1);
                    }
                }
                else if ((float)gamemaster.ObinitialDistance - (float)gamemaster.ObcrrtDistance >= (float)gamemaster.Obdis_Star_1)
                {
                    e_min.B_1.GetComponent<UIEscortStarHandler>().LightUp();//ministate
                    if (UICanvas_JFB)
                    {
                        if (PUNSingleton.OblocalPlayerTeamIndex == PUNSingleton.ObMasterClientTeamIndex)
                            UICanvas_JFB.RefreshFriend_Stars_(0);
                        else
                            UICanvas_JFB.RefreshEnemy_Stars_(0);
                    }
                }
            }
        }
        else if ((float)gamemaster.ObcrrtDistance > (float)gamemaster.ObinitialDistance)
        {
            float maxProgress = ((float)gamemaster.ObcrrtDistance - (float)gamemaster.ObinitialDistance) / (float)gamemaster.Obdis_Star_3;
            bool maxAdvanced = e_max.slider.value < maxProgress;
            e_max.slider.value = maxProgress;

            if (maxAdvanced)
            {
                if ((float)gamemaster.ObcrrtDistance - (float)gamemaster.ObinitialDistance >= (float)gamemaster.Obdis_Star_3)
                {
                    e_max.B_3.GetComponent<UIEscortStarHandler>().LightUp();//ministate
                    if (UICanvas_JFB)
                    {
                        // Gained distance reverses the sides. The non-master team's players see it
                        // as a friend star, and the master's team sees it as an enemy star.
                        if (PUNSingleton.OblocalPlayerTeamIndex != PUNSingleton.ObMasterClientTeamIndex)
                            UICanvas_JFB.RefreshFriend_Stars_(2);
                        else
                            UICanvas_JFB.RefreshEnemy_Stars_(2);
                    }
                }
                else if ((float)gamemaster.ObcrrtDistance - (float)gamemaster.ObinitialDistance >= (float)gamemaster.Obdis_Star_2)
                {
                    e_max.B_2.GetComponent<UIEscortStarHandler>().LightUp();//ministate
                    if (UICanvas_JFB)
                    {
                        if (PUNSingleton.OblocalPlayerTeamIndex != PUNSingleton.ObMasterClientTeamIndex)
                            UICanvas_JFB.RefreshFriend_Stars_(1);
                        else
                            UICanvas_JFB.RefreshEnemy_Stars_(1);
                    }
                }
                else if ((float)gamemaster.ObcrrtDistance - (float)gamemaster.ObinitialDistance >= (float)gamemaster.Obdis_Star_1)
                {
                    e_max.B_1.GetComponent<UIEscortStarHandler>().LightUp();//ministate
                    if (UICanvas_JFB)
                    {
                        if (PUNSingleton.OblocalPlayerTeamIndex != PUNSingleton.ObMasterClientTeamIndex)
                            UICanvas_JFB.RefreshFriend_Stars_(0);
                        else
                            UICanvas_JFB.RefreshEnemy_Stars_(0);
                    }
                }
            }
        }
    }
}

/// <summary>
/// Groups one slider with its three star markers. Both panels drive their markers through
/// UIEscortStarHandler, and B_3 is never repositioned.
/// </summary>
[System.Serializable]
public class EscortUISlider
{
    public Slider slider;
    public RectTransform B_1;
    public RectTransform B_2;
    public RectTransform B_3;
}
