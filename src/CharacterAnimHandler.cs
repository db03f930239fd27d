/*
 * Tints and sizes the aim indicator images for the local player. Each frame it reads either of two
 * player roots from GamePlaySingleton. While the player is rolling, all indicators are hidden, and
 * when rolling ends the weapon's Show_AnimVFX is called once to bring them back. Otherwise the
 * colour shows reloading first, then a locked target, then no target. Each Show_ method hides
 * everything before enabling and sizing its own shape.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterAnimHandler : MonoBehaviour {

    public Color color_Fire;
    public Color color_NoTarget;
    public Color color_Reloading;

    public Image img_AnimZone;
    public Image img_AnimLine;
    public Image img_AnimCone;
    public Image img_AnimCone2;

    /// <summary>
    /// Remembers that the last state seen was rolling, so Show_AnimVFX fires only on the first
    /// non-rolling frame, not every frame.
    /// </summary>
    private bool switcher_inrolling = false;

    void Update ()
    {
        if (GamePlaySingleton.mainplayerroot)
        {
            if (GamePlaySingleton.mainplayerroot.b_inRolling)
            {
                ResetAll();
                switcher_inrolling = true;
            }
            else
            {
                if (switcher_inrolling)
                {
                    GamePlaySingleton.mainplayerroot.weaponhandler.weaponcontroller.Show_AnimVFX();
                    switcher_inrolling = false;
                }

                // Reloading is checked before the locked target, so it takes priority.
                if (GamePlaySingleton.mainplayerroot.b_inReloading)
                {
                    img_AnimCone.color = color_Reloading;
                    img_AnimCone2.color = color_Reloading;
                    img_AnimLine.color = color_Reloading;
                    img_AnimZone.color = color_Reloading;
                }
                else if (GamePlaySingleton.mainplayerroot.m_LockingTarget != null)
                {
                    img_AnimCone.color = color_Fire;
                    img_AnimCone2.color = color_Fire;
                    img_AnimLine.color = color_Fire;
                    img_AnimZone.color = color_Fire;
                }
                else
                {
                    img_AnimCone.color = color_NoTarget;
                    img_AnimCone2.color = color_NoTarget;
                    img_AnimLine.color = color_NoTarget;
                    img_AnimZone.color = color_NoTarget;
                }
            }
        }


        // Runs after the first block. If both roots exist, they share switcher_inrolling and this
        // block's colours are the ones left on the images.
        if (GamePlaySingleton.m_baseRootManager)
        {
            if (GamePlaySingleton.m_baseRootManager.b_inRolling)
            {
                ResetAll();
                switcher_inrolling = true;
            }
            else
            {
                if (switcher_inrolling)
                {
                    GamePlaySingleton.m_baseRootManager.weaponController.m_weaponcontrollerGrp.Show_AnimVFX();
                    switcher_inrolling = false;
                }

                if (GamePlaySingleton.m_baseRootManager.b_inReloading)
                {
                    img_AnimCone.color = color_Reloading;
                    img_AnimCone2.color = color_Reloading;
                    img_AnimLine.color = color_Reloading;
                    img_AnimZone.color = color_Reloading;
                }
                else if (GamePlaySingleton.m_baseRootManager.LockingTarget != null)
                {
                    img_AnimCone.color = color_Fire;
                    img_AnimCone2.color = color_Fire;
                    img_AnimLine.color = color_Fire;
                    img_AnimZone.color = color_Fire;
                }
                else
                {
                    img_AnimCone.color = color_NoTarget;
                    img_AnimCone2.color = color_NoTarget;
                    img_AnimLine.color = color_NoTarget;
                    img_AnimZone.color = color_NoTarget;
                }
            }
        }
    }
    public void ResetAll()
    {
        // Only deactivates objects that are active. Colours and sizes are left as they were.
        if (img_AnimCone.gameObject.activeSelf)
        {
            img_AnimCone.gameObject.SetActive(false);
        }

        if (img_AnimCone2.gameObject.activeSelf)
        {
            img_AnimCone2.gameObject.SetActive(false);
        }

        if (img_AnimLine.gameObject.activeSelf)
        {
            img_AnimLine.gameObject.SetActive(false);
        }

        if (img_AnimZone.gameObject.activeSelf)
        {
            img_AnimZone.gameObject.SetActive(false);
        }
    }
    public void Show_AnimLine(float width, float length)
    {
        ResetAll();
        img_AnimLine.gameObject.SetActive(true);
        // The image is half the given width: width 4 and length 10 give 2 by 10.
        img_AnimLine.rectTransform.sizeDelta = new Vector2(width * 0.5f, length);
    }
    public void Show_AnimCone(float angle, float length)
    {
        ResetAll();
        img_AnimCone.gameObject.SetActive(true);
        img_AnimCone2.gameObject.SetActive(true);

        // Each of the two cone images fills angle/720, so their fills add up to angle/360. For
        // example, 90 gives 0.125 each and 0.25 together.
        img_AnimCone.fillAmount = angle / 720;
        img_AnimCone.rectTransform.sizeDelta = new Vector2(length, length);

        img_AnimCone2.fillAmount = angle / 720;
        img_AnimCone2.rectTransform.sizeDelta = new Vector2(length, length);
    }
    public void Show_AnimZone(float r)
    {
        ResetAll();
        img_AnimZone.gameObject.SetActive(true);

        // The side is eight times the radius: r = 3 gives a 24 by 24 image.
        img_AnimZone.rectTransform.sizeDelta = new Vector2(r * 8, r * 8);
    }
}
