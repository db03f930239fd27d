/*
 * Runs the loot-box panel of the escape mode. Approaching a box shows an open button, and opening
 * it lists the box's drops in fixed slots. The player can take one drop, take all of them, or
 * switch to a remove mode in which a click discards a drop. Box contents live in the level
 * master's crrtApproachedBox.m_drops, and a drop with ObIndex 0 counts as empty. Every action that
 * changes drops ends with OnBoxOpen, which redraws the slots. Flags in PUNSingleton record whether
 * a box is open and whether remove mode is on.
 */
using UnityEngine;
using UnityEngine.UI;
using Qualara.GamePlay.Escape;

public class UIPanel_Escape : MonoBehaviour
{
    public Text txt_CrrtPlayers;
    public GameObject Panel_DropContent;
    public CydaLin.Tweener tips_BoxIsFull;

    public UIItem_InGameDrops[] uiitem_drops;
    public GameObject button_OpenBox;
    public GameObject button_OpenRemoveMode, button_CloseRemoveMode;
    public GameObject[] button_RemoveMode;

    /// <summary>
    /// Found once in Start. Every method that reads drops dereferences it through
    /// crrtApproachedBox.
    /// </summary>
    private GameMaster_EscapeLevel gamemaster_escape;

    private float timer;

    void Start()
    {
        gamemaster_escape = (GameMaster_EscapeLevel)FindObjectOfType(typeof(GameMaster_EscapeLevel));
    }

    /// <summary>
    /// Resets the panel to closed with remove mode off. Unlike OnPlayerLeave, it leaves
    /// b_espOpeningBox as it is.
    /// </summary>
    public void initial()
    {
        PUNSingleton.b_espRemovingMode = false;

        Panel_DropContent.SetActive(false);
        button_OpenBox.SetActive(false);
        button_OpenRemoveMode.SetActive(false);
        button_CloseRemoveMode.SetActive(false);

        for (int i = 0; i < button_RemoveMode.Length; i++)
            button_RemoveMode[i].SetActive(false);
    }

    /// <summary>
    /// Walking away closes the panel and clears both shared flags, so the next box starts out of
    /// remove mode.
    /// </summary>
    public void OnPlayerLeave()
    {
        PUNSingleton.b_espRemovingMode = false;
        PUNSingleton.b_espOpeningBox = false;
        Panel_DropContent.SetActive(false);
        button_OpenBox.SetActive(false);
        button_OpenRemoveMode.SetActive(false);
        button_CloseRemoveMode.SetActive(false);

        for (int i = 0; i < button_RemoveMode.Length; i++)
            button_RemoveMode[i].SetActive(false);
    }

    public void OnPlayerApproached()
    {
        button_OpenBox.SetActive(true);
    }

    /// <summary>
    /// Redraws everything from current state, so handlers call it after each change instead of
    /// patching single slots. The remove-mode buttons follow the shared flag, which keeps the mode
    /// across redraws.
    /// </summary>
    public void OnBoxOpen()
    {
        PUNSingleton.b_espOpeningBox = true;
        Panel_DropContent.SetActive(true);
        button_OpenRemoveMode.SetActive(!PUNSingleton.b_espRemovingMode);
        button_CloseRemoveMode.SetActive(PUNSingleton.b_espRemovingMode);

        for (int i = 0; i < button_RemoveMode.Length; i++)
            button_RemoveMode[i].SetActive(PUNSingleton.b_espRemovingMode);

        for (int i = 0; i < uiitem_drops.Length; i++)
        {
            // The slot's position is stored so that a click handler can find the matching drop in
            // m_drops.
            uiitem_drops[i].m_index = i;

            // A slot is filled only when a drop exists at that position and has not been emptied.
            // Slots past the end of the list and slots whose drop was taken hide their icon.
            if (i < gamemaster_escape.crrtApproachedBox.m_drops.Count && gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex != 0)
            {
                uiitem_drops[i].img_dropIcon.gameObject.SetActive(true);
                uiitem_drops[i].panel_RemoveMode.SetActive(PUNSingleton.b_espRemovingMode);

                // The game manager comes from mainplayerroot when that is set, otherwise from the
                // base root manager, the same fallback the pick-up handlers use.
                CC_GameManager ccm = GamePlaySingleton.mainplayerroot == null ? GamePlaySingleton.m_baseRootManager.gameplaymanager.gamemanager : GamePlaySingleton.mainplayerroot.gameplaymanager.gamemanager;

                // Integer division splits drops by id. For example, ObIndex 12345 / 10000 = 1
                // takes the weapon path, while 987 / 10000 = 0 takes the hero-skill path.
                if ((int)gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex / 10000 >= 1)
                {
                    int listIndex_ = ccm.WeaponIndex_To_ListIndex((int)gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex);
                    uiitem_drops[i].img_dropIcon.sprite = ccm.weapons[listIndex_]._weaponBase.Icon;
                    uiitem_drops[i].txt_dropName.text = StrUtil.GetText(FileType.WeaponIntro, ccm.weapons[listIndex_]._weaponBase.FormalName);
                    // The level is shown one-based, so ObLevel 0 displays as 1.
                    uiitem_drops[i].txt_dropLevel.text = (gamemaster_escape.crrtApproachedBox.m_drops[i].ObLevel + 1).ToString() + "级";
                    uiitem_drops[i].txt_dropNum.text = string.Empty;
                }
                else
                {
                    int listIndex_ = ccm.CharacterIndex_To_ListIndex((int)gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex);
                    uiitem_drops[i].img_dropIcon.sprite = ccm.characters[listIndex_]._characterBase.SkillIcon;
                    uiitem_drops[i].txt_dropName.text = StrUtil.GetText(FileType.WeaponIntro, ccm.characters[listIndex_]._characterBase.FormalName);
                    // Skill slots show a big-or-small label and a count in place of a level.
                    uiitem_drops[i].txt_dropLevel.text = gamemaster_escape.crrtApproachedBox.m_drops[i].Ob_Big ? "大技能" : "小技能";
                    uiitem_drops[i].txt_dropNum.text = "x" + gamemaster_escape.crrtApproachedBox.m_drops[i].ObNum;
                }
            }
            else
            {
                uiitem_drops[i].img_dropIcon.gameObject.SetActive(false);
            }
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void Bttn_Click_PickUp(UIItem_InGameDrops uiitem)
    {
        // In remove mode a click discards the drop without giving it to the player.
        if (PUNSingleton.b_espRemovingMode)
        {
            gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObIndex = 0;
        }
        else
        {
            // The drop is emptied only when the add call reports a change. A drop the player
            // cannot take stays in the box.
            bool isChanged = false;

            if ((int)gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObIndex / 10000 >= 1)
            {
                if (GamePlaySingleton.mainplayerroot)
                    isChanged = GamePlaySingleton.mainplayerroot.EscapeGP_AddWeapon((int)gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObIndex, gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObLevel);
                else
                    isChanged = GamePlaySingleton.m_baseRootManager.weaponController.EscapeGP_AddWeapon((int)gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObIndex, gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObLevel);
            }
            else
            {
                if (GamePlaySingleton.mainplayerroot)
                    isChanged = GamePlaySingleton.mainplayerroot.EscapeGP_AddHeroSkill((int)gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObIndex, gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObLevel, gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObNum, gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].Ob_Big);
                else
                    isChanged = GamePlaySingleton.m_baseRootManager.skillController.EscapeGP_AddHeroSkill((int)gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObIndex, gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObLevel, gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObNum, gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].Ob_Big);
            }

            if (isChanged)
                gamemaster_escape.crrtApproachedBox.m_drops[uiitem.m_index].ObIndex = 0;
        }

        // Redraws the panel so an emptied slot hides its icon.
        OnBoxOpen();
    }

    [Beebyte.Obfuscator.SkipRename]
    public void Bttn_Click_OpenBox()
    {
        // The open button stays hidden while the drop panel is up; Bttn_Click_CloseBox shows it
        // again.
        button_OpenBox.SetActive(false);

        OnBoxOpen();
    }

    [Beebyte.Obfuscator.SkipRename]
    public void Bttn_Click_CloseBox()
    {
        // Closing the box also leaves remove mode, so reopening it starts in normal mode.
        PUNSingleton.b_espRemovingMode = false;
        PUNSingleton.b_espOpeningBox = false;
        Panel_DropContent.SetActive(false);
        button_OpenBox.SetActive(true);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void Bttn_Click_OpenRemoveMode()
    {
        PUNSingleton.b_espRemovingMode = true;
        button_OpenRemoveMode.SetActive(false);
        button_CloseRemoveMode.SetActive(true);

        // Only slots that currently hold a drop get a remove overlay. Empty slots keep theirs
        // hidden.
        for (int i = 0; i < uiitem_drops.Length; i++)
        {
            if (i < gamemaster_escape.crrtApproachedBox.m_drops.Count && gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex != 0)
                uiitem_drops[i].panel_RemoveMode.SetActive(true);
        }
        
        for (int i = 0; i < button_RemoveMode.Length; i++)
            button_RemoveMode[i].SetActive(true);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void Bttn_Click_CloseRemoveMode()
    {
        PUNSingleton.b_espRemovingMode = false;
        button_OpenRemoveMode.SetActive(true);
        button_CloseRemoveMode.SetActive(false);

        for (int i = 0; i < uiitem_drops.Length; i++)
        {
            if (i < gamemaster_escape.crrtApproachedBox.m_drops.Count && gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex != 0)
                uiitem_drops[i].panel_RemoveMode.SetActive(false);
        }

        for (int i = 0; i < button_RemoveMode.Length; i++)
            button_RemoveMode[i].SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void Bttn_Click_PickUpAll()
    {
        // Loops over the box's drops rather than the UI slots, so drops beyond the slot count are
        // taken too. An emptied drop (ObIndex 0) gives 0 / 10000 = 0 and then fails the check
        // below, so it is skipped.
        for (int i = 0; i < gamemaster_escape.crrtApproachedBox.m_drops.Count; i++)
        {
            if ((int)gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex / 10000 >= 1)
            {
                // When mainplayerroot is null, the ternary yields false and the next statement
                // calls the base root manager's controller instead.
                bool isChanged = GamePlaySingleton.mainplayerroot ? GamePlaySingleton.mainplayerroot.EscapeGP_AddWeapon((int)gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex, gamemaster_escape.crrtApproachedBox.m_drops[i].ObLevel) : false;

                if (GamePlaySingleton.mainplayerroot == null)
                    isChanged = GamePlaySingleton.m_baseRootManager.weaponController.EscapeGP_AddWeapon((int)gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex, gamemaster_escape.crrtApproachedBox.m_drops[i].ObLevel);

                if (isChanged)
                    gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex = 0;
            }
            else if (gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex != 0)
            {
                bool isChanged = GamePlaySingleton.mainplayerroot ? GamePlaySingleton.mainplayerroot.EscapeGP_AddHeroSkill((int)gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex, gamemaster_escape.crrtApproachedBox.m_drops[i].ObLevel, gamemaster_escape.crrtApproachedBox.m_drops[i].ObNum, gamemaster_escape.crrtApproachedBox.m_drops[i].Ob_Big) : false;

                if (GamePlaySingleton.mainplayerroot == null)
                    isChanged = GamePlaySingleton.m_baseRootManager.skillController.EscapeGP_AddHeroSkill((int)gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex, gamemaster_escape.crrtApproachedBox.m_drops[i].ObLevel, gamemaster_escape.crrtApproachedBox.m_drops[i].ObNum, gamemaster_escape.crrtApproachedBox.m_drops[i].Ob_Big);

                if (isChanged)
                    gamemaster_escape.crrtApproachedBox.m_drops[i].ObIndex = 0;
            }
        }

        OnBoxOpen();
    }

    public void Tips_BoxIsFull()
    {
        tips_BoxIsFull.gameObject.SetActive(true);
        // The tip object is activated, and its tweener component is switched on as well.
        tips_BoxIsFull.enabled = true;
    }

    void Update()
    {
        // The survivor count is refreshed every frame from the shared networked value.
        txt_CrrtPlayers.text = PUNSingleton.esp_SurvivorNum.ToString();
    }
}
