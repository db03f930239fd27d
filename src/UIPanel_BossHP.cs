/*
 * Drives one HP slider per boss in the cooperative level and lights up three star markers on each
 * slider as damage thresholds are crossed. Inz resets every slider to full, darkens its stars and
 * places the first two markers from the level's damage rates. Update then refreshes the sliders
 * every frame from either boss list, doing nothing while the game status is Wait. Stars are only
 * lit, never darkened, so a boss regaining HP keeps its stars.
 */
using UnityEngine;

public class UIPanel_BossHP : MonoBehaviour
{
    public EscortUISlider[] e_slider;

    private GameMaster_CoorperateLevel gamemaster;

    void Start()
    {
        Inz();
    }

    void Inz()
    {
        gamemaster = (GameMaster_CoorperateLevel)FindObjectOfType(typeof(GameMaster_CoorperateLevel));

        // Without a cooperative level master, gamemaster stays null. Update then returns early
        // too, and the panel stays idle.
        if (!gamemaster)
            return;

        foreach (EscortUISlider e in e_slider)
        {
            e.B_1.GetComponent<UIEscortStarHandler>().LightDown();
            e.B_2.GetComponent<UIEscortStarHandler>().LightDown();
            e.B_3.GetComponent<UIEscortStarHandler>().LightDown();

            e.slider.value = 1f;

            // The marker x is the damage rate measured from the bar's centre. For example, a rate
            // of 0.3 on a bar 400 wide gives (0.3 - 0.5) * 400 = -80.
            e.B_1.localPosition = new Vector3((gamemaster.ObdamageRate_1star - 0.5f) * e.slider.GetComponent<RectTransform>().rect.width, e.B_1.localPosition.y, 0);
            e.B_2.localPosition = new Vector3((gamemaster.ObdamageRate_2star - 0.5f) * e.slider.GetComponent<RectTransform>().rect.width, e.B_2.localPosition.y, 0);
        }
    }

    void Update()
    {
        if(!gamemaster || PUNSingleton.multipleGameStatus == FightingGameStatus.Wait)
            return;

        if (gamemaster.bosses != null)
        {
            int i = 0;
            // The slider index advances only for non-null bosses, so sliders pair up with live
            // bosses in list order. The second list restarts at index 0, so when both lists hold
            // bosses, its values overwrite the first list's sliders.
            foreach (ROOTBossManager b in gamemaster.bosses)
            {
                if (b != null)
                {
                    e_slider[i].slider.value = (float)b.characterdamagecontroller.ObHP / (float)b.characterdamagecontroller.ObInitialHP;

                    // Star 1 lights once HP reaches (1 - rate) of the initial HP. For example,
                    // with 1000 initial HP and a rate of 0.3, it lights at 700 HP or below. Star 3
                    // lights only at 0 HP.
                    if (b.characterdamagecontroller.ObHP <= b.characterdamagecontroller.ObInitialHP * (1 - gamemaster.ObdamageRate_1star))
                        e_slider[i].B_1.GetComponent<UIEscortStarHandler>().LightUp();

                    if (b.characterdamagecontroller.ObHP <= b.characterdamagecontroller.ObInitialHP * (1 - gamemaster.ObdamageRate_2star))
                        e_slider[i].B_2.GetComponent<UIEscortStarHandler>().LightUp();

                    if (b.characterdamagecontroller.ObHP <= 0)
                        e_slider[i].B_3.GetComponent<UIEscortStarHandler>().LightUp();

                    i++;
                }
            }
        }

        if (gamemaster.baseBossManagers != null)
        {
            int i = 0;
            foreach (BaseRootManager b in gamemaster.baseBossManagers)
            {
                if (b != null)
                {
                    e_slider[i].slider.value = (float)b.damageController.ObHP / (float)b.damageController.ObInitialHP;

                    if (b.damageController.ObHP <= b.damageController.ObInitialHP * (1 - gamemaster.ObdamageRate_1star))
                        e_slider[i].B_1.GetComponent<UIEscortStarHandler>().LightUp();

                    if (b.damageController.ObHP <= b.damageController.ObInitialHP * (1 - gamemaster.ObdamageRate_2star))
                        e_slider[i].B_2.GetComponent<UIEscortStarHandler>().LightUp();

                    if (b.damageController.ObHP <= 0)
                        e_slider[i].B_3.GetComponent<UIEscortStarHandler>().LightUp();

                    i++;
                }
            }
        }
    }
}
