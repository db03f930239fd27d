/*
 * Keeps the room's battle-mode dropdown in step across players. The master client edits the value,
 * broadcasts it through PhotonManager_BattleType and reselects a map. RefreshBattleType writes a
 * dropdown value into the shared PUNSingleton.selectedGamePlay and updates the label. Only the
 * master client can change the dropdown, and BOSS play skips both the broadcast and the map
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMod_BattleType : MonoBehaviour
{
    public Text txt_BattleType;
    public Dropdown dropdown_BattleType;

    public PhotonManager_BattleType manager;

    CC_GameManager gamemanager;

    [Beebyte.Obfuscator.SkipRename]
    public void OnInputField_EndEdited()
    {
        // Non-master clients and BOSS play do nothing here, so only one client ever sends the
        // chosen mode.
        if (PhotonNetwork.isMasterClient && PUNSingleton.selectedGamePlay.gameplayType != GamePlayType.BOSS)
        {
            manager.SendBattleType(dropdown_BattleType.value);
            SelectBattleMap();
        }
    }
    public void RefreshBattleType(int dropdownvalue)
    {
        if (dropdown_BattleType)
        {
            // Recomputed on every refresh, so if the master role moves to this client, the next
            // refresh unlocks the dropdown.
            dropdown_BattleType.interactable = PhotonNetwork.isMasterClient;
            dropdown_BattleType.value = dropdownvalue;
            // Dropdown order is RenbeVia, Pennon, Tug, all played as Friend_3v3; any other value leaves
            // the current mode as it is.
            if (dropdownvalue == 0)//RenbeVia
            {
                PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.RENBEVIA;
                PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Friend_3v3;
            }
            else if (dropdownvalue == 1)//Pennon
            {
                PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.PENNON;
                PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Friend_3v3;
            }
            else if (dropdownvalue == 2)//Tug
            {
                PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.TUG;
                PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Friend_3v3;
            }
        }
        if (txt_BattleType)
        {
            // The label shows battlenameType, which all three modes set to Friend_3v3. Switching
            // between RenbeVia, Pennon and Tug therefore leaves the label text unchanged.
            txt_BattleType.text = StrUtil.GetText(FileType.Common, PUNSingleton.selectedGamePlay.battlenameType.ToString());
        }
        if (PhotonNetwork.isMasterClient && PUNSingleton.selectedGamePlay.gameplayType != GamePlayType.BOSS)
        {
            SelectBattleMap();
        }
    }
    public void SelectBattleMap()
    {
        // The game manager is looked up again on every call instead of being cached. With no
        // CC_GameManager in the scene, the next line throws.
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        gamemanager.GetNextLevelName();
    }
}
