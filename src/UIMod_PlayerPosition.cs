/*
 * Shows the room's player slots and tracks which slot belongs to the local player in
 * m_crrtItemIndex. Network callbacks from PhotonManager_PlayerPosition fill, clear, mark ready or
 * move slots by position index. Local actions (ready, switching slot, picking a hero) first update
 * the local slot, then send the change through the manager. Each method indexes uiitems directly,
 * so every position index must lie within the number of child slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMod_PlayerPosition : MonoBehaviour
{
    public PhotonManager_PlayerPosition manager;
    public UIPanel_BattleMain panelmain;
    public GameObject panel_Play;
    public UIItem_CreateRoom_Unit[] uiitems;

    [HideInInspector]
    public CC_GameManager gamemanager;

    /// <summary>
    /// Set when a slot is filled with the local user's display name, and moved by
    /// BttnClick_SwitchPosition. It stays 0 until either happens.
    /// </summary>
    private int m_crrtItemIndex;

    void Start()
    {
        uiitems = this.transform.GetComponentsInChildren<UIItem_CreateRoom_Unit>();
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
    }

    public void ShowAnUnit(int playerposindex, string pname, int playeravatar)
    {
        if (uiitems == null)
        {
            uiitems = this.transform.GetComponentsInChildren<UIItem_CreateRoom_Unit>();
        }
        // The local player's slot is recognised only by comparing the display name with
        // PlayerSingleton.player_ShowingUserName.
        if (pname == PlayerSingleton.player_ShowingUserName)
        {
            m_crrtItemIndex = playerposindex;
        }

        RoomBattlePlayerBase tPlayer = new RoomBattlePlayerBase
        {
            posindex = playerposindex,
            avatarindex = playeravatar,
            playername = pname,
        };
        uiitems[playerposindex].Update_PlayerInfo(tPlayer, this, gamemanager);

    }
    public void LeaveAnUnit(int leaveplayerindex)
    {
        uiitems[leaveplayerindex].Reset();
    }
    public void UpdateSelectedHeroInfo(int playerposindex, int heroid, int herolevel)
    {
        uiitems[playerposindex].Update_HeroInfo(heroid, herolevel, gamemanager);
        uiitems[playerposindex].Update_PlayerReady();
    }

    public void RefreshUIItemOnPlayerLeaveRoom(int leaveplayerposindex, bool bmasterclient)
    {
        uiitems[leaveplayerposindex].Reset();
    }
    
    /// <summary>
    /// Once the player is ready, every slot's switch button is hidden, so the position can no
    /// longer change.
    /// </summary>
    public void PlayerIsReady()
    {
        uiitems[m_crrtItemIndex].Update_PlayerReady();
        manager.SyncPlayerReady( m_crrtItemIndex);
        for (int i = 0; i < uiitems.Length; i++)
        {
            uiitems[i].switchPosButton.SetActive(false);
        }
    }
    public void GetSyncPlayerReady(int posindex, int heroid, int herolevel, bool masterclient)
    {
        uiitems[posindex].Update_HeroInfo(heroid, herolevel, gamemanager);
        uiitems[posindex].Update_PlayerReady();

        panelmain.PlayerIsReady(masterclient);
    }
    public void SelectHeroAndWeapon(int itemIndex)
    {
        // Only the local player's own slot opens the hero and weapon popup. Clicks on any other
        // slot are ignored.
        if (m_crrtItemIndex != itemIndex)
            return;

        UIMethods.OpenPopUp(panel_Play, null, true);
    }

    public void OnSelectedHeroAndWeapon()
    {
        uiitems[m_crrtItemIndex].Update_HeroInfo((int)PUNSingleton.ObtakingHero, (int)PUNSingleton.takingHeroAttribute.ObHeroLevel, gamemanager);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_SwitchPosition(UIItem_CreateRoom_Unit uiitem)
    {
        // Switching is refused when the target slot is already taken, or when the local player is
        // already ready.
        if (uiitem.b_IamTook || uiitems[m_crrtItemIndex].b_IamReady)
            return;

        int curposindex = m_crrtItemIndex;
        // Example: moving from slot 1 to slot 4 sets the index to 4, fills slot 4 with the avatar
        // stored in slot 1, and copies the hero if slot 1 had one. It then resets slot 1 and sends
        // (1, 4).
        m_crrtItemIndex = uiitem.itemIndex;

        RoomBattlePlayerBase tPlayer = new RoomBattlePlayerBase
        {
            posindex = uiitem.itemIndex,
            avatarindex = uiitems[curposindex].m_player.avatarindex,
            playername = PlayerSingleton.player_ShowingUserName,
        };
        uiitems[m_crrtItemIndex].Update_PlayerInfo(tPlayer, this, gamemanager);

        if (uiitems[curposindex].b_IamFilledHero)
        {
            uiitems[m_crrtItemIndex].Update_HeroInfo((int)PUNSingleton.ObtakingHero, (int)PUNSingleton.takingHeroAttribute.ObHeroLevel, gamemanager);
        }

        // The old slot is reset only after its avatar and hero flag were read above. Resetting
        // earlier would lose them.
        uiitems[curposindex].Reset();
        manager.UpdatePlayerPositionIndex(curposindex, m_crrtItemIndex);
    }
    public void GetSyncSwitchPos(int oldposindex, int newposindex)
    {
        // For a remote switch, the old slot's player data is copied to the new slot before the old
        // one is reset, matching the local order.
        uiitems[newposindex].Update_PlayerInfo(uiitems[oldposindex].m_player, this, gamemanager);

        uiitems[oldposindex].Reset();
    }
}
