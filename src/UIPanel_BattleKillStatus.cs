/*
 * Builds one kill-feed entry from a killer name and a victim name. It finds an avatar sprite for
 * each, decides whether the kill counts as friendly, then clones either the friend or the enemy
 * template and hands it the names, the avatars and that flag. In casual career or training
 * battles, avatars are first looked up in the character list by display name. A pass over the
 * networked player status list follows and can overwrite them: two boss ids and one other id map
 * to fixed sprites and mark the entry as enemy. Team sides are compared by the parity of position
 * ids.
 */
using UnityEngine;

public class UIPanel_BattleKillStatus : MonoBehaviour
{
    /// <summary>
    /// Template cloned for kills shown as friendly. Each clone is placed at this template's
    /// position and under its parent.
    /// </summary>
    public GameObject uiitem_FriendKill;
    public GameObject uiitem_EnemyKill;

    private GamePlayManager gameplaymanager;

    void Start()
    {
        // The manager is cached here, but ShowBattleStatus looks it up again when the cached value
        // tests false.
        gameplaymanager = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));
    }

    public void ShowBattleStatus( string killername, string deathname)
    {
        // Unity's overloaded bool test is false for a reference that was never set and for a
        // destroyed object. A call that arrives before Start, or after the manager is gone,
        // therefore searches the scene again.
        if( !gameplaymanager)
            gameplaymanager = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));
        Sprite killerAvatar = new Sprite();
        Sprite deathAvatar = new Sprite();
        // The flag starts true and is only ever cleared. One enemy-side match makes the whole
        // entry an enemy kill: a killer on the other team, or a boss or 10201 id on either side.
        bool isfriend = true;

        // In these two modes, names are matched against each character's FormalName. Because of
        // the else-if, a character whose name equals both names only sets the victim avatar.
        if( PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Career || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Training )
        {
            for( int i=0 ; i < gameplaymanager.gamemanager.characters.Count ; i++ )//ministate
            {
                if( gameplaymanager.gamemanager.characters[i]._characterBase.FormalName == deathname )//ministate
                {
                    deathAvatar = gameplaymanager.gamemanager.characters[i]._characterBase.Avatar;
                }
                else if( gameplaymanager.gamemanager.characters[i]._characterBase.FormalName == killername )//ministate
                {
                    killerAvatar = gameplaymanager.gamemanager.characters[i]._characterBase.Avatar;
                }
            }
        }       

        // This pass runs after the character pass, so any match here replaces an avatar found
        // above. A status entry whose name matches the killer is never also tested as the victim.
        if (gameplaymanager.allPlayerStatusList != null)//ministate
        {
            for (int i = 0; i < gameplaymanager.allPlayerStatusList.Length; i++)//ministate
            { 
                if (killername == gameplaymanager.allPlayerStatusList[i].m_PlayerName)//ministate
                {
                    //是BOSS
                    if ((int)gameplaymanager.allPlayerStatusList[i].Obm_heroId == 10101 || (int)gameplaymanager.allPlayerStatusList[i].Obm_heroId == 10102)//ministate
                    {
                        killerAvatar = gameplaymanager.gamemanager.bosses[0]._bossBase.Avatar;
                        isfriend = false;
                    }
                    //是追宝方
                    else if ((int)gameplaymanager.allPlayerStatusList[i].Obm_heroId == 10201)//ministate
                    {
                        killerAvatar = gameplaymanager.gamemanager.uiSpriteManager.img_MonsterAvatar;
                        isfriend = false;
                    }
                    else
                    {
                        // As in the victim branch, a -1 from this lookup falls back to the boss
                        // avatar for an unknown killer hero.
                        int listindex = gameplaymanager.gamemanager.CharacterIndex_To_ListIndex((int)gameplaymanager.allPlayerStatusList[i].Obm_heroId);//ministate
                        if (listindex == -1)
                            killerAvatar = gameplaymanager.gamemanager.bosses[0]._bossBase.Avatar;
                        else
                            killerAvatar = gameplaymanager.gamemanager.characters[listindex]._characterBase.Avatar;

                        // The team side is the position id modulo 2. If the local player is at
                        // posid 3, localTeamPosID is 1: a killer at posid 4 (4 % 2 = 0) turns the
                        // entry into an enemy kill, while posid 5 keeps it friendly. The local
                        // status comes from mainplayerroot when that is set, otherwise from
                        // m_baseRootManager.
                        int localTeamPosID = (GamePlaySingleton.mainplayerroot == null) ? (GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.m_posid % 2) : (GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.m_posid % 2);//ministate
                        if (gameplaymanager.allPlayerStatusList[i].m_posid % 2 != localTeamPosID)//ministate
                            isfriend = false;
                    }
                }
                else if( deathname == gameplaymanager.allPlayerStatusList[i].m_PlayerName)//ministate
                {
                    //是BOSS
                    if ((int)gameplaymanager.allPlayerStatusList[i].Obm_heroId == 10101 || (int)gameplaymanager.allPlayerStatusList[i].Obm_heroId == 10102)//ministate
                    {
                        deathAvatar = gameplaymanager.gamemanager.bosses[0]._bossBase.Avatar;
                        isfriend = false;
                    }
                    //是追宝方
                    else if ((int)gameplaymanager.allPlayerStatusList[i].Obm_heroId == 10201)//ministate
                    {
                        deathAvatar = gameplaymanager.gamemanager.uiSpriteManager.img_MonsterAvatar;
                        isfriend = false;
                    }
                    else
                    {
                        // A -1 result makes the victim fall back to the first boss's avatar.
                        int listindex = gameplaymanager.gamemanager.CharacterIndex_To_ListIndex((int)gameplaymanager.allPlayerStatusList[i].Obm_heroId);
                        //不見了
                        if (listindex == -1)
                        {
                            deathAvatar = gameplaymanager.gamemanager.bosses[0]._bossBase.Avatar;
                        }
                        else
                        {
                            deathAvatar = gameplaymanager.gamemanager.characters[listindex]._characterBase.Avatar;
                        }
                    }
                }
            }
        }//ministate

        // Both branches differ only in the template used. SetParent keeps world scale by default,
        // so localScale is reset to one afterwards to undo any scaling introduced by reparenting.
        if( isfriend )
        {
            GameObject temp = (GameObject)Instantiate( uiitem_FriendKill, uiitem_FriendKill.transform.position, Quaternion.identity );
            temp.transform.SetParent( uiitem_FriendKill.transform.parent );
            temp.SetActive( true );
            temp.transform.localScale = Vector3.one;
            // The flag is passed along even though this branch already fixes it as true.
            temp.GetComponent<UIItem_BattleKillStatus>().SetData( killername , deathname , killerAvatar , deathAvatar , isfriend );
        }
        else
        {
            GameObject temp = (GameObject)Instantiate( uiitem_EnemyKill, uiitem_EnemyKill.transform.position, Quaternion.identity );
            temp.transform.SetParent( uiitem_EnemyKill.transform.parent );
            temp.SetActive( true );
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<UIItem_BattleKillStatus>().SetData( killername , deathname , killerAvatar , deathAvatar , isfriend );
        }
    }   
}
