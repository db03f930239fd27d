/*
 * Turns server replies, each an RMQMessageDtoRet from a RabbitMQ link, into updates of the game's
 * static singletons, then tells whichever callback interface or scene object is waiting for the
 * result. Most On... handlers do four things in turn: they post the action and return code to a
 * test panel, convert message.content into a DTO or DTO list with PublicFunctions, refresh a
 * singleton, and call a listener held on rabbitMQManager, usually after a null check. Two fields
 * carry state from one reply to the next. b_inRecoveringBaseInfo links a failed base-info upload
 * to the next read of the player's own base info. missionsummary_onwrite must be set before
 * mission-list write replies can apply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Linq;



/// <summary>
/// Which handler a reply reaches is decided by the caller; each public handler here takes a single
/// reply and acts on it alone.
/// </summary>
public class RabbitMQMessageDistributor : MonoBehaviour
{

    /// <summary>
    /// Used by nearly every handler for several things: the optional callback interfaces such as
    /// iReadPurchaseInfo and iUpdateBaseInfo, the gameManager passed into singleton refreshes, and
    /// rabbitMQClient.canvas_RMQ for popups and the updating indicator. It also supplies the
    /// outgoing calls ReadBaseInfo, FriendCommunication_Echo and FriendInteractions_Delete. It is
    /// dereferenced without checks, so it must be assigned before any reply arrives.
    /// </summary>
    public RabbitMQClientManager rabbitMQManager;

    public TipsCenterManager tipsmanager;

    /// <summary>
    /// Reassigned on every ShowOnTestLevel call with whatever RabbitMQConnectTest is in the scene,
    /// so a value set in the Inspector is replaced, possibly by null.
    /// </summary>
    public RabbitMQConnectTest test;



    /// <summary>
    /// The connection lifecycle handlers here and below only show a tip text and change no game
    /// data.
    /// </summary>
    public void OnConnectToRabbitMQ()
    {
        TipsCenterManager.instance.ShowTips("连接到RMQ");
    }

    public void OnDisconnectedFromRabbitMQ()
    {
        TipsCenterManager.instance.ShowTips("断开链接RMQ");
    }

    /// <summary>
    /// A successful consumer subscription is where the initial user game data load begins, and only
    /// when a login listener is registered on the manager.
    /// </summary>
    public void OnRegisterConsumer()
    {
        TipsCenterManager.instance.ShowTips("连接成功");
		
        if (rabbitMQManager.iRegisterLogin != null)
            rabbitMQManager.iRegisterLogin.OnSubscribeSuccess_InitialUserGamedata();
    }

    public void OnUnregisterConsumer()
    {
        TipsCenterManager.instance.ShowTips("取消订阅");
    }

    public void OnRegisterLogin(RMQMessageDtoRet message)
    {

    }
    /// <summary>
    /// iCheckUid is called without a null check, so it must be assigned before this reply arrives;
    /// the reply content itself is not read.
    /// </summary>
    public void OnCheckUun(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
    
        rabbitMQManager.iCheckUid.OnPlayerCheckUid();
    }

    /// <summary>
    /// One UserMissionInfoDto carries both the daily mission list and the mission summary, so both
    /// are refreshed in a single call. Only after that do the reminder check and the optional
    /// listener run.
    /// </summary>
    public void OnReadMissionSummary(RMQMessageDtoRet message)
    {
        
        ShowOnTestLevel(message);
        UserMissionInfoDto missionsummary = objectToType<UserMissionInfoDto>(message.content);
        DailyMissionSingleton.RefreshServeDataFromUserDto_Mission(missionsummary.userDailyMissions, missionsummary.userMissionSummary);

        PlayerGuideSingleton.CheckDailyMissionAvailable(rabbitMQManager);//检查提醒

        if (rabbitMQManager.iReadMissionSummary != null)
        {
            rabbitMQManager.iReadMissionSummary.OnMissionSummary_Success();
        }
    }

    public void OnReadMissionInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if (message.content != null)
        {
            List<UserDailyMissionDto> serverdata = PublicFunctions.DeserializeObject<List<UserDailyMissionDto>>(message.content);
        }
    }
    /// <summary>
    /// Read handlers of this shape (achievements, claims, gameplay, shop, hero, weapon, skin) skip
    /// everything when content is null, leaving the stored data unchanged and notifying no one.
    /// </summary>
    public void OnReadArchievementInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserArchievementDto> serverdata = PublicFunctions.DeserializeObject<List<UserArchievementDto>>(message.content);
            AchievementSingleton.RefreshServeDataFromUserDto_Achievement(serverdata);
        }
    }
    public void OnReadClaimInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<NormalizedUserClaimDto> serverdata = PublicFunctions.DeserializeObject<List<NormalizedUserClaimDto>>(message.content);
            PlayerGameDataSingleton.RefreshServeDataFromUserDto_Claim(serverdata);
        }
    }
    public void OnReadCareerInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        List<UserCareerDto> serverdata = PublicFunctions.DeserializeObject<List<UserCareerDto>>(message.content);
        PlayerGameDataSingleton.RefreshServeDataFromUserDto_Career(serverdata);
    }
    public void OnReadCupInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserCupDto> serverdata = PublicFunctions.DeserializeObject<List<UserCupDto>>(message.content);
            // The returned flag alone decides whether the season reminder is refreshed; a reply
            // without a new season leaves reminders as they are.
            bool b_updateseason = PlayerGameDataSingleton.RefreshServeDataFromUserDto_Cup(serverdata, rabbitMQManager.gameManager);
            if(b_updateseason)
            {
                PlayerGuideSingleton.RefreshCupSeasonAvailable(rabbitMQManager.gameManager);//如果有新赛季，刷新赛季可用提醒
            }
        }
    }
    public void OnReadGamePlayInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserGameplaydataDto> serverdata = PublicFunctions.DeserializeObject<List<UserGameplaydataDto>>(message.content);
            PlayerGameDataSingleton.RefreshServeDataFromUserDto_GamePlay(serverdata);
        }
    }
    /// <summary>
    /// The friend uid list arrives as one UserFriendDto, and only its frienduidlist field is
    /// stored. The friends' base info comes in a separate reply handled by
    /// OnReadFriendListWithBaseInfo.
    /// </summary>
    public void OnReadFriendListInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            UserFriendDto friendlistinfo = objectToType<UserFriendDto>(message.content);
            SocialSingleton.RefreshServerDataFromUserDto_FriendUidList(friendlistinfo.frienduidlist);
        }
    }

    public void OnReadFriendListWithBaseInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<ReadUserBaseInfoDto> friendlistwebbaseinfo = PublicFunctions.DeserializeObject<List<ReadUserBaseInfoDto>>(message.content);
            SocialSingleton.RefreshServerDataFromUserDto_FriendBaseinfoList(friendlistwebbaseinfo);
            // Any open communication panel is redrawn from the newly stored base info, with false
            // passed to ForceRefreshFriendList; when no panel is open this step is skipped.
            UIPanel_Communication communication = (UIPanel_Communication)FindObjectOfType(typeof(UIPanel_Communication));
            if (communication) communication.ForceRefreshFriendList(false);
            //发送握手信息
            if (friendlistwebbaseinfo != null)
            {
                // Every friend in the reply gets a hello echo. Answers come back through
                // OnUserCommunication_Echo, which marks the sender online and sets their status.
                for (int i = 0; i < friendlistwebbaseinfo.Count; i++)
                {
                    // The address is deviceid, a dot, then uid; for example deviceid abc and uid
                    // 42 give abc.42. The same form is used by the replies in
                    // OnUserCommunication_Echo.
                    rabbitMQManager.FriendCommunication_Echo(friendlistwebbaseinfo[i].deviceid + "." + friendlistwebbaseinfo[i].uid.ToString(), "\\\\hello\\\\");
                }
            }
        }
    }

    public void OnReadUserShopInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserShopDto> userShopInfo = PublicFunctions.DeserializeObject<List<UserShopDto>>(message.content);
            CurrencySingleton.RefreshServeDataFromUserDto_Shop(userShopInfo);
        }
    }

    //根据用户的UID获取其基本信息
    public void OnReadBaseInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);

        // Non-success replies report failure to the optional base-info listener and stop before
        // the content is parsed.
        if (message.returncode != (int)ReturnCode.Success)//代表是非自己的ID，该消息的格式出错，退回
        {
            if (rabbitMQManager.iReadPlayerBaseInfo != null)
                rabbitMQManager.iReadPlayerBaseInfo.OnReadPlayerBaseInfoFailed();
            return;
        }

        // The uid in the reply picks the branch. The player's own uid refreshes local player and
        // currency data; any other uid is handled as information about another player.
        ReadUserBaseInfoDto readbaseinfo = objectToType<ReadUserBaseInfoDto>(message.content);
        //单纯为了读取自己的玩家信息，可以在这里就，更新自己的基本信息，不知道别人的了，

        if (readbaseinfo.uid == PlayerSingleton.player_UID)
        {
            // The DTO is handed over first. The two following refresh calls take no arguments, so
            // they run after it.
            PlayerSingleton.RefreshServeDataFromUserDto_PlayerBaseDto(readbaseinfo);
            PlayerSingleton.RefreshServeDataFromUserDto_PlayerBase();//更新自己的基本信息
            CurrencySingleton.RefreshServeDataFromUserDto_Currency();//更新自己的资源信息

            // CurrencyChangeManager acts as a one-shot listener. It is told once that fresh base
            // info arrived and is then cleared, so a later base-info read does not notify it
            // again. The bool test uses Unity's object truthiness, so a destroyed manager counts
            // as absent.
            if (rabbitMQManager.CurrencyChangeManager)//货币相关的读取后返回的
            {
                rabbitMQManager.CurrencyChangeManager.OnReadBaseInfo();
                rabbitMQManager.CurrencyChangeManager = null;
            }

            //如果还处于恢复的状态，重新开始尝试提交
            if (b_inRecoveringBaseInfo)
            {
                // This is the end of the recovery started in OnUpdatePlayerBaseInfo_Failed. The
                // flag is cleared before the resend step runs, so a later failed upload can start
                // a fresh recovery.
                b_inRecoveringBaseInfo = false;
                OnUpdateBaseInfoFailed_Resend();
            }
        }
        else//游戏中返回其它玩家信息的行为
        {
            // When a base-info listener is present, the reply goes to it. Without one, the data is
            // kept through AddNewFriendBaseInfo and any open communication panel is redrawn.
            if (rabbitMQManager.iReadPlayerBaseInfo != null)
                rabbitMQManager.iReadPlayerBaseInfo.OnReadPlayerBaseInfoSuccess(readbaseinfo);
            else//可能要保存数据！申请好友的时候，要保存返回的、对方的基本信息，拿来备用
            {
                SocialSingleton.AddNewFriendBaseInfo(readbaseinfo);//之后可以直接读取该信息
                UIPanel_Communication version = (UIPanel_Communication)FindObjectOfType(typeof(UIPanel_Communication));
                if (version)
                {
                    version.ForceRefreshFriendList(false);
                }
            }
        }
    }

    public void OnReadHeroInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserHeroInfoDto> userheroinfo = PublicFunctions.DeserializeObject<List<UserHeroInfoDto>>(message.content);
            PlayerGameDataSingleton.RefreshServeDataFromUserDto_Hero(userheroinfo, rabbitMQManager.gameManager);
        }
    }
    public void OnReadWeaponInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserWeaponInfoDto> userweaponinfo = PublicFunctions.DeserializeObject<List<UserWeaponInfoDto>>(message.content);
            PlayerGameDataSingleton.RefreshServeDataFromUserDto_Weapon(userweaponinfo,rabbitMQManager.gameManager);
        }
    }
    public void OnReadSkinInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserSkinInfoDto> userskininfo = PublicFunctions.DeserializeObject<List<UserSkinInfoDto>>(message.content);
            PlayerGameDataSingleton.RefreshServeDataFromUserDto_HeroOutlook(userskininfo,rabbitMQManager.gameManager);
        }
    }
    public void OnReadActivityInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<ActiveEventDto> activityinfo = PublicFunctions.DeserializeObject<List<ActiveEventDto>>(message.content);
            // When the refresh returns true, the important-message popup is shown instead of the
            // success callback, so iReadActivityInfo is not told in that case. The activity
            // reminder check below runs on either path.
            bool b = ActiveEventSingleton.RefreshServeDataFromDto_ActiveEvent(activityinfo);

            if (b)
            {
                rabbitMQManager.rabbitMQClient.canvas_RMQ.ShowImportantMessage();
            }
            else
            {
                if(rabbitMQManager.iReadActivityInfo !=null)
                    rabbitMQManager.iReadActivityInfo.OnReadActivityInfo_Success();
            }
            PlayerGuideSingleton.CheckActivityEventsAvailable(rabbitMQManager.gameManager);//检查提醒

        }
    }
    /// <summary>
    /// 发起竞技匹配
    /// </summary>
    /// <param name="message"></param>
    public void OnUserSortStart(RMQMessageDtoRet message)
    {
        // A Success reply reaches the success callback only when content is present and the arena
        // refresh returns true. A Success reply with null content, or a false refresh, notifies
        // nobody. Any other return code reports failure.
        if(message.returncode==(int)ReturnCode.Success)
        {
            if(message.content!=null)
            {
                UserArenaDtoRet useracrenadtoret = PublicFunctions.DeserializeObject<UserArenaDtoRet>(message.content);
       		    // A null uid in the reply is passed on as 0 through the ?? operator. The remaining
       		    // fields are passed through unchanged.
       		    bool b = PlayerGameDataSingleton.RefreshServeDataFromIserDto_UserArenaInfo(useracrenadtoret.uid ?? 0, useracrenadtoret.value,
                    useracrenadtoret.sortdate,
                    useracrenadtoret.sorttype, useracrenadtoret.groupid, useracrenadtoret.sequenceid);
                //更新当前信息

                if (b)
                {
                    if (rabbitMQManager.iStartUserSort != null)
                        rabbitMQManager.iStartUserSort.OnStartUserSort_Success();

                }

            }
        }
        else
        {
            if (rabbitMQManager.iStartUserSort != null)
                rabbitMQManager.iStartUserSort.OnStartUserSort_Failed();
        }

    }


    public void OnReadUserSort(RMQMessageDtoRet message)
    {
        // Here, unlike the arena handlers, the success callback does not depend on a refresh
        // result; it only needs Success and non-null content.
        if (message.returncode == (int)ReturnCode.Success)
        {
            if (message.content!=null)
            {
                UserSortDtoRet usersortdtoret = PublicFunctions.DeserializeObject<UserSortDtoRet>(message.content);

                //更新本地信息
                PlayerGameDataSingleton.RefreshServeDataFromUserDto_ArenaUserSort(usersortdtoret);


                if (rabbitMQManager.iReadUserSortInfo != null)
                    rabbitMQManager.iReadUserSortInfo.OnReadUserSortInfo_Success();
            }
        }
        else
        {
            if (rabbitMQManager.iReadUserSortInfo != null)
                rabbitMQManager.iReadUserSortInfo.OnReadUserSortInfo_Failed();
        }

    }

    public void OnReadUserArenaInfo(RMQMessageDtoRet message)
    {
        // Same pattern as OnUserSortStart, but it reports to iReadUserArenaInfo.
        if(message.returncode==(int)ReturnCode.Success)
        {
            if(message.content!=null)
            {
                UserArenaDtoRet useracrenadtoret = PublicFunctions.DeserializeObject<UserArenaDtoRet>(message.content);
                bool b = PlayerGameDataSingleton.RefreshServeDataFromIserDto_UserArenaInfo(useracrenadtoret.uid ?? 0, useracrenadtoret.value, useracrenadtoret.sortdate,
                    useracrenadtoret.sorttype, useracrenadtoret.groupid, useracrenadtoret.sequenceid);

                //更新本地信息
                if (b)
                {
                    if (rabbitMQManager.iReadUserArenaInfo != null)
                        rabbitMQManager.iReadUserArenaInfo.OnReadUserArenaInfo_Success();

                }
            }
        }
        else
        {
            if (rabbitMQManager.iReadUserArenaInfo != null)
                rabbitMQManager.iReadUserArenaInfo.OnReadUserArenaInfo_Failed();
        }
    }

    /// <summary>
    /// Same refresh sequence as the own-uid branch of OnReadBaseInfo, but with no uid check, no
    /// null check on content and no listener notified.
    /// </summary>
    public void OnWritePlayerBaseInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        ReadUserBaseInfoDto readbaseinfo = objectToType<ReadUserBaseInfoDto>(message.content);
        PlayerSingleton.RefreshServeDataFromUserDto_PlayerBaseDto(readbaseinfo);
        PlayerSingleton.RefreshServeDataFromUserDto_PlayerBase();//更新自己的基本信息
        CurrencySingleton.RefreshServeDataFromUserDto_Currency();//更新自己的资源信息
    }

    public void OnUpdatePlayerBaseInfo(RMQMessageDtoRet message)
    {
        // Hides the updating indicator that OnUpdatePlayerBaseInfo_Failed showed. This happens
        // before any parsing.
        rabbitMQManager.rabbitMQClient.canvas_RMQ.RMQ_UpdatingBaseInfo(false);
        ShowOnTestLevel(message);
        ReadUserBaseInfoDto readbaseinfo = objectToType<ReadUserBaseInfoDto>(message.content);
        PlayerSingleton.RefreshServeDataFromUserDto_PlayerBaseDto(readbaseinfo);
        PlayerSingleton.RefreshServeDataFromUserDto_PlayerBase();//更新自己的基本信息
        CurrencySingleton.RefreshServeDataFromUserDto_Currency();//更新自己的资源信息

        // The showing name is recomputed only while a nickname listener is waiting. It runs after
        // the base-info refresh above, and then the listener is told the update succeeded.
        if (rabbitMQManager.iUpdateNickname != null)
        {
            //读取最新的名字
            PlayerSingleton.player_ShowingUserName = PlayerSingleton.GetPlayerShowingName();
            rabbitMQManager.iUpdateNickname.OnUpdateNickNameSuccess();
        }
        
        if (rabbitMQManager.iUpdateBaseInfo != null)
            rabbitMQManager.iUpdateBaseInfo.OnUpdateBaseInfo_Success();
    
    }

    //基本信息提交失败，通常是因为服务器角色信息有差异。自动重新提交
    public void OnUpdatePlayerBaseInfo_Failed(RMQMessageDtoRet message)
    {
        // The guard means that further failures while a recovery read is outstanding send no extra
        // reads. The flag is set here and cleared in OnReadBaseInfo when the player's own base
        // info arrives, and the indicator stays up until OnUpdatePlayerBaseInfo hides it.
        if(!b_inRecoveringBaseInfo)
        {
            //失败了，获取最新的角色数据
            rabbitMQManager.ReadBaseInfo();
            b_inRecoveringBaseInfo = true;

            rabbitMQManager.rabbitMQClient.canvas_RMQ.RMQ_UpdatingBaseInfo(true);
        }
        
    }

    /// <summary>
    /// Called only from OnReadBaseInfo once the recovery read has landed. It sends nothing; it
    /// recomputes the showing name from the refreshed data and reports failure to the nickname and
    /// base-info listeners.
    /// </summary>
    private void OnUpdateBaseInfoFailed_Resend()
    {
        if (rabbitMQManager.iUpdateNickname != null)
        {
            //读取最新的名字,因为服务器角色信息和本地有差异，重刷
            PlayerSingleton.player_ShowingUserName = PlayerSingleton.GetPlayerShowingName();
            rabbitMQManager.iUpdateNickname.OnUpdateNickNameFailed();
        }
        if (rabbitMQManager.iUpdateBaseInfo != null)
            rabbitMQManager.iUpdateBaseInfo.OnUpdateBaseInfo_Failed();
    }

    /// <summary>
    /// The hero, weapon, skin and claim write handlers refresh local data from the reply when
    /// content is present. They call their success listener whether or not content was present.
    /// </summary>
    public void OnWriteHeroInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserHeroInfoDto> userheroinfo = PublicFunctions.DeserializeObject<List<UserHeroInfoDto>>(message.content);
            PlayerGameDataSingleton.RefreshServeDataFromUserDto_Hero(userheroinfo, rabbitMQManager.gameManager);
        }

        // The listener is notified after the refresh, so it runs against the updated hero data
        // whenever the reply carried any.
        if (rabbitMQManager.iWriteHeroInfo != null)
            rabbitMQManager.iWriteHeroInfo.OnWriteHeroInfo_Success();
    }
    public void OnWriteWeaponInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserWeaponInfoDto> userweaponinfo = PublicFunctions.DeserializeObject<List<UserWeaponInfoDto>>(message.content);
            PlayerGameDataSingleton.RefreshServeDataFromUserDto_Weapon(userweaponinfo,rabbitMQManager.gameManager);
        }
        if (rabbitMQManager.iWriteWeaponInfo != null)
            rabbitMQManager.iWriteWeaponInfo.OnWriteWeaponInfo_Success();
    }
    public void OnWriteSkinInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserSkinInfoDto> userskininfo = PublicFunctions.DeserializeObject<List<UserSkinInfoDto>>(message.content);
            PlayerGameDataSingleton.RefreshServeDataFromUserDto_HeroOutlook(userskininfo,rabbitMQManager.gameManager);
        }

        if (rabbitMQManager.iWriteSkinInfo != null)
            rabbitMQManager.iWriteSkinInfo.OnWriteSkinInfo_Success();
    }

    /// <summary>
    /// Mission list writes are applied only together with the summary stored by
    /// OnWriteMissionSummaryInfo. If no summary reply has arrived yet, the parsed list is dropped.
    /// </summary>
    public void OnWriteMissionInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);

        if (message.content != null)
        {
            List<UserDailyMissionDto> userdailymissioninfo = PublicFunctions.DeserializeObject<List<UserDailyMissionDto>>(message.content);
            // The stored summary is not cleared after use, so later list writes reuse it until the
            // next summary reply replaces it.
            if (missionsummary_onwrite != null)
                DailyMissionSingleton.RefreshServeDataFromUserDto_Mission(userdailymissioninfo,missionsummary_onwrite);
        }
    }

    /// <summary>
    /// Last summary received from a mission summary write reply; it starts null and is shared
    /// between the two mission write handlers.
    /// </summary>
    UserMissionSummaryDto missionsummary_onwrite;

    public void OnWriteMissionSummaryInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        // Each summary reply replaces the previous one. Content is passed on without a null check.
        missionsummary_onwrite = objectToType<UserMissionSummaryDto>(message.content);
    }

    public void OnWriteAchievementInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserArchievementDto> userachievementinfo = PublicFunctions.DeserializeObject<List<UserArchievementDto>>(message.content);
            AchievementSingleton.RefreshServeDataFromUserDto_Achievement(userachievementinfo);
        }
    }
    public void OnWriteClaimInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<NormalizedUserClaimDto> userclaiminfo = PublicFunctions.DeserializeObject<List<NormalizedUserClaimDto>>(message.content);
            PlayerGameDataSingleton.RefreshServeDataFromUserDto_Claim(userclaiminfo);
        }

        if (rabbitMQManager.iWriteClaimInfo != null)
            rabbitMQManager.iWriteClaimInfo.OnWriteClaimInfo_Success();
    }
    /// <summary>
    /// The career, cup and gameplay write handlers mirror their read counterparts and call no
    /// listener afterwards.
    /// </summary>
    public void OnWriteCareerInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserCareerDto> usercareerinfo = PublicFunctions.DeserializeObject<List<UserCareerDto>>(message.content);
            PlayerGameDataSingleton.RefreshServeDataFromUserDto_Career(usercareerinfo);
        }
    }
    public void OnWriteCupInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserCupDto> usercupinfo = PublicFunctions.DeserializeObject<List<UserCupDto>>(message.content);
            bool b_updateseason = PlayerGameDataSingleton.RefreshServeDataFromUserDto_Cup(usercupinfo,rabbitMQManager.gameManager);
            if(b_updateseason)
            {
                PlayerGuideSingleton.RefreshCupSeasonAvailable(rabbitMQManager.gameManager);//如果有新赛季，刷新赛季可用提醒
            }
        }
    }
    public void OnWriteGamePlayInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            List<UserGameplaydataDto> usergameplayinfo = PublicFunctions.DeserializeObject<List<UserGameplaydataDto>>(message.content);
            PlayerGameDataSingleton.RefreshServeDataFromUserDto_GamePlay(usergameplayinfo);
        }
    }
    public void OnWriteFriendListInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        UserFriendDto friendlistinfo = objectToType<UserFriendDto>(message.content);
        SocialSingleton.RefreshServerDataFromUserDto_FriendUidList(friendlistinfo.frienduidlist);
    }
    /// <summary>
    /// The shop listener is called only when content is present, unlike the hero and weapon write
    /// handlers.
    /// </summary>
    public void OnWriteShopInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if (message.content != null)
        {
            List<UserShopDto> userShopInfo = PublicFunctions.DeserializeObject<List<UserShopDto>>(message.content);
            CurrencySingleton.RefreshServeDataFromUserDto_Shop(userShopInfo);

            if (rabbitMQManager.iWriteShopInfo!=null)
                rabbitMQManager.iWriteShopInfo.OnWriteShopInfo_Success();
            
        }
    }
    public void OnWriteUserActivityEventInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            // The reply carries one event id and its new status. These are applied to matching
            // events in the two activity lists below.
            UserActivityEventInfo usereventinfo = objectToType<UserActivityEventInfo>(message.content);

            //刷新本地数据
            if (ActiveEventSingleton.activePromotionList != null)
            {
                // Walks group, activity and event three levels deep. There is no break, so every
                // event with that id gets the new status, including events in the system email
                // list below. A null outer list is skipped.
                for (int i = 0; i < ActiveEventSingleton.activePromotionList.Count; i++)
                {
                    for (int j = 0; j < ActiveEventSingleton.activePromotionList[i].activities.Count; j++)
                    {
                        for (int k = 0; k < ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents.Count; k++)
                        {
                            if (ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].eventid == usereventinfo.eventid)
                            {
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].status = usereventinfo.status;
                            }
                        }
                    }
                }
            }
            if (ActiveEventSingleton.SystemEmailList != null)
            {
                for (int i = 0; i < ActiveEventSingleton.SystemEmailList.Count; i++)
                {
                    for (int j = 0; j < ActiveEventSingleton.SystemEmailList[i].activities.Count; j++)
                    {
                        for (int k = 0; k < ActiveEventSingleton.SystemEmailList[i].activities[j].activeEvents.Count; k++)
                        {
                            if (ActiveEventSingleton.SystemEmailList[i].activities[j].activeEvents[k].eventid == usereventinfo.eventid)
                            {
                                ActiveEventSingleton.SystemEmailList[i].activities[j].activeEvents[k].status = usereventinfo.status;
                            }
                        }
                    }
                }
            }
        

            // An open discount shop panel is redrawn so it shows the changed status.
            UIPanel_Shop_Discount s_discount = (UIPanel_Shop_Discount)FindObjectOfType(typeof(UIPanel_Shop_Discount));
            if(s_discount)
            {
                s_discount.Refresh();
            }

            if (rabbitMQManager.iWriteActivityEventInfo != null)
                rabbitMQManager.iWriteActivityEventInfo.OnWriteActivityEventInfo_Success();
        }
    }

    public void OnWriteReportCheatInfo(RMQMessageDtoRet message)
    {
        // Return code 0 is the only success here. Every other code shows the tip that today's
        // report count is used up.
        if(message.returncode ==0)
        {
            TipsCenterManager.instance.ShowTips("举报成功，谢谢！");

        }
        else
        {
            TipsCenterManager.instance.ShowTips("今日举报次数已用光");
        }
        if(message.content!=null)
        {
            ReportCheatDto report_ret = objectToType<ReportCheatDto>(message.content);
        }
    }

    public void OnWriteUserArenaInfo(RMQMessageDtoRet message)
    {
        // Same pattern as OnUserSortStart, but it reports to iWriteUserArenaInfo.
        if (message.returncode == (int)ReturnCode.Success)
        {
            if (message.content!=null)
            {
                UserArenaDtoRet useracrenadtoret = PublicFunctions.DeserializeObject<UserArenaDtoRet>(message.content);
                bool b = PlayerGameDataSingleton.RefreshServeDataFromIserDto_UserArenaInfo(useracrenadtoret.uid ?? 0, useracrenadtoret.value, useracrenadtoret.sortdate,
                    useracrenadtoret.sorttype,useracrenadtoret.groupid,useracrenadtoret.sequenceid);

                if (b)
                {
                    if (rabbitMQManager.iWriteUserArenaInfo != null)
                        rabbitMQManager.iWriteUserArenaInfo.OnWriteUserArenaInfo_Success();

                }
            }
        }
        else
        {
            if (rabbitMQManager.iWriteUserArenaInfo != null)
                rabbitMQManager.iWriteUserArenaInfo.OnWriteUserArenaInfo_Failed();
        }
    }

    public void OnGetBroadCastMsg(RMQMessageDtoRet message)
    {
        //将信息记录到本地，活动模块，提示已经收到广播信息
        ShowOnTestLevel(message);
        if(message.content!=null)
        {
            ActiveEventDto active = objectToType<ActiveEventDto>(message.content);

            // The broadcast event is added before any UI reacts, so the popup and panel refresh
            // below work on the updated lists.
            ActiveEventSingleton.RefreshServeDataFromDto_ActiveEvent_Add(active);
            // If importMesageList exists after the add, the important-message popup is shown.
            // Otherwise the login menu, when present in the scene, is asked to load its scene.
            if (ActiveEventSingleton.importMesageList != null)//弹出对应消息，在活动主模块中添加信息
            {
                    rabbitMQManager.rabbitMQClient.canvas_RMQ.ShowImportantMessage();
            }
            else
            {
                UIManager_LoginMenu m = (UIManager_LoginMenu)FindObjectOfType(typeof(UIManager_LoginMenu));

                if (m)
                {
                    m.LoadScene();
                }
            }

            //活动面板刷新
            UIPanel_ActivePromotion ActiveEventpanel = (UIPanel_ActivePromotion)FindObjectOfType(typeof(UIPanel_ActivePromotion));

            // The open promotion panel, if any, is refreshed with 0 as the selected type.
            if (ActiveEventpanel)
            {
                ActiveEventpanel.RefreshEvents_OnSelectType(0);
            }

        }
    }

    /// <summary>
    /// 收到了服务器来的个人信息
    /// </summary>
    /// <param name="message"></param>
    public void OnGetPubPersonMsgRes(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);

        // b holds the result of the add call and stays false when content is null. Only a true
        // result makes the email button pop its next message.
        bool b = false;
        if (message.content != null)
        {
            ActiveEventDto active = objectToType<ActiveEventDto>(message.content);
            b = ActiveEventSingleton.RefreshServeDataFromDto_ActiveEvent_Add(active);
        }

        // The new-message flag is recomputed on every reply, even when content was null.
        PlayerGuideSingleton.b_NewMessageOnButton = ActiveEventSingleton.CheckNewSystemMessageAvailable();
        //如果有新消息，播放动画提示，且线弹出
        UIButton_Email btn_email = (UIButton_Email)FindObjectOfType(typeof(UIButton_Email));
        if (b)
        {
            if (btn_email )//banner上的按钮刷新
                btn_email.CheckPopNextMsg();
        }

        if (ActiveEventSingleton.importMesageList != null)
        {
            rabbitMQManager.rabbitMQClient.canvas_RMQ.ShowImportantMessage();
        }
    }


    public void OnReadPurchaseInfo(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);

        if(message.content!=null)
        {
            List<UserPurchaseDto> userpurchaseinfo = PublicFunctions.DeserializeObject<List<UserPurchaseDto>>(message.content);
            // iReadPurchaseInfo is called without a null check, so it must be assigned whenever
            // content is present. The purchase count check runs after the listener.
            rabbitMQManager.iReadPurchaseInfo.OnReadPurchaseInfo(userpurchaseinfo);
            PlayerGuideSingleton.CheckPurchaseNum(userpurchaseinfo);
        }
    }

    public void OnWritePurchaseInfo(RMQMessageDtoRet message)
    {
        
        // Failure path first: any non-zero return code only informs the currency change manager,
        // if one exists, and skips the test-panel post.
        if (message.returncode != 0)//如果是商城里面的买钻石行为，用来刷新余额显示
        {
            if (!rabbitMQManager.CurrencyChangeManager)
                return;
            rabbitMQManager.CurrencyChangeManager.OnWritePurchaseInfo_DiamondCoin_Failed();
            return;
        }

        ShowOnTestLevel(message);
        if (message.content != null)
        {
            // Content that serializes to the JSON text [null], a list holding one null element, is
            // treated as a failed purchase and not parsed.
            if (PublicFunctions.SerializeObject(message.content) == "[null]") 
            {
                if (!rabbitMQManager.CurrencyChangeManager)
                    return;
                rabbitMQManager.CurrencyChangeManager.OnWritePurchaseInfo_DiamondCoin_Failed();
                return;
            }

                List<UserPurchaseDto> userpurchaseinfo = PublicFunctions.DeserializeObject<List<UserPurchaseDto>>(message.content);
            // A single-item reply with paychannel 5, 3 or 4 is settled locally, without another
            // server read, and then reported as a success to the currency change manager. Channel
            // 4 changes no balance.
            if (userpurchaseinfo.Count == 1)
            {
                if (userpurchaseinfo[0].paychannel == 5 || userpurchaseinfo[0].paychannel == 3 || userpurchaseinfo[0].paychannel == 4)
                {
                    //商城中买钻石的，扣钱成功！
                    //将购买信息更新到本地数据、显示上，跳过服务器
                    if (userpurchaseinfo[0].paychannel == 5)//商城钻石
                    {
                        // Channel 5 lowers diamond in both stores and raises diamondcostnum by the
                        // fee. For example, a fee of 30 takes diamond from 100 to 70 and adds 30
                        // to diamondcostnum. A null fee counts as 0.
                        PlayerSingleton.originalPlayerBaseInfo.diamond -= userpurchaseinfo[0].fee ?? 0;
                        PlayerSingleton.originalPlayerBaseInfo.diamondcostnum += userpurchaseinfo[0].fee ?? 0;

                        CurrencySingleton.antyScurrency.diamond -= userpurchaseinfo[0].fee ?? 0;
                    }
                    else if (userpurchaseinfo[0].paychannel == 3)
                    {
                        // Channel 3 lowers coin by the fee in both originalPlayerBaseInfo and
                        // antyScurrency.
                        PlayerSingleton.originalPlayerBaseInfo.coin -= userpurchaseinfo[0].fee ?? 0;
                        CurrencySingleton.antyScurrency.coin -= userpurchaseinfo[0].fee ?? 0;
                    }

                    if (!rabbitMQManager.CurrencyChangeManager)
                        return;

                    rabbitMQManager.CurrencyChangeManager.OnWritePurchaseInfo_DiamondCoin_Success();
                }else
                {
                    // Any other single-item channel, and every list with zero or several items,
                    // goes to iWritePurchaseInfo, which must then be assigned.
                    rabbitMQManager.iWritePurchaseInfo.OnWritePurchaseInfo(userpurchaseinfo);
                }
            }
            else
            {
                rabbitMQManager.iWritePurchaseInfo.OnWritePurchaseInfo(userpurchaseinfo);
            }
        }
    }

    /// <summary>
    /// Same flow as OnWritePurchaseInfo, except that replies that are not a single item on channel
    /// 5, 3 or 4 are not forwarded to any listener.
    /// </summary>
    public void OnWriteUserPurchaseInternalInfo(RMQMessageDtoRet message)
    {

        if (message.returncode != 0)//如果是商城里面的买钻石行为，用来刷新余额显示
        {
            if (!rabbitMQManager.CurrencyChangeManager)
                return;
            rabbitMQManager.CurrencyChangeManager.OnWritePurchaseInfo_DiamondCoin_Failed();
            return;
        }

        ShowOnTestLevel(message);
        if (message.content != null)
        {
            if (PublicFunctions.SerializeObject(message.content) == "[null]")
            {
                if (!rabbitMQManager.CurrencyChangeManager)
                    return;
                rabbitMQManager.CurrencyChangeManager.OnWritePurchaseInfo_DiamondCoin_Failed();
                return;
            }

            List<UserPurchaseDto> userpurchaseinfo = PublicFunctions.DeserializeObject<List<UserPurchaseDto>>(message.content);
            if (userpurchaseinfo.Count == 1)
            {
                if (userpurchaseinfo[0].paychannel == 5 || userpurchaseinfo[0].paychannel == 3 || userpurchaseinfo[0].paychannel==4)
                {
                    //商城中买钻石的，扣钱成功！
                    //将购买信息更新到本地数据、显示上，跳过服务器
                    if (userpurchaseinfo[0].paychannel == 5)//商城钻石
                    {
                        PlayerSingleton.originalPlayerBaseInfo.diamond -= userpurchaseinfo[0].fee ?? 0;
                        PlayerSingleton.originalPlayerBaseInfo.diamondcostnum += userpurchaseinfo[0].fee ?? 0;

                        CurrencySingleton.antyScurrency.diamond -= userpurchaseinfo[0].fee ?? 0;
                    }
                    else if (userpurchaseinfo[0].paychannel == 3)
                    {
                        PlayerSingleton.originalPlayerBaseInfo.coin -= userpurchaseinfo[0].fee ?? 0;
                        CurrencySingleton.antyScurrency.coin -= userpurchaseinfo[0].fee ?? 0;
                    }

                    if (!rabbitMQManager.CurrencyChangeManager)
                        return;

                    rabbitMQManager.CurrencyChangeManager.OnWritePurchaseInfo_DiamondCoin_Success();

                }
            }
        }
    }

    /// <summary>
    /// This handler and the Android one below take the same path. The content becomes a
    /// PurchaseReturnDto and is handed to iPurchaseValidate, which must be assigned.
    /// </summary>
    public void OnIOSPayCallBack(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        PurchaseReturnDto purchasereturn = objectToType<PurchaseReturnDto>(message.content);

        rabbitMQManager.iPurchaseValidate.OnPurchaseValideSuccess(purchasereturn);
    }

    /// <summary>
    /// 得到来自安卓充值反馈
    /// </summary>
    /// <param name="message"></param>
    public void OnPayCallBack(RMQMessageDtoRet message)
    {
        ShowOnTestLevel(message);
        PurchaseReturnDto purchasereturn = objectToType<PurchaseReturnDto>(message.content);

        rabbitMQManager.iPurchaseValidate.OnPurchaseValideSuccess(purchasereturn);
    }

    public void OnGetPing(RMQMessageDtoRet message)
    {
        //确认对方线信息
        long t = int.Parse(PublicFunctions.SerializeObject(message.content));
        long t_now = GameTimeSingleton.GetTimeStamp();

        long timespan = t_now-t;

    }


    /// <summary>
    /// 重复登陆，下线通知
    /// </summary>
    /// <param name="message"></param>
    public void OnGetLogOut(RMQMessageDtoRet message)
    {
        // Only content equal to the literal -1 shows the duplicate-login dialog, with subcontent
        // passed as its third argument. Any other content does nothing.
        UserInteractionDto info = objectToType<UserInteractionDto>(message.content);

        if (info.content == "-1")//在另一个设备登陆
        {
            rabbitMQManager.rabbitMQClient.canvas_RMQ.ShowNormalMessage("重复登陆", "检测到新设备登陆该账号，请下线", info.subcontent);
        }
    }
    /// <summary>
    /// 世界聊天
    /// </summary>
    /// <param name="message"></param>
    public void OnGetWorldChat(RMQMessageDtoRet message)
    {
        UserInteractionDto info = objectToType<UserInteractionDto>(message.content);
        // The chat list is created on first use. A null info is not stored but is still passed to
        // both listeners, first the main-screen tip and then the communication screen.
        if (SocialSingleton.worldChatMessageList == null)
            SocialSingleton.worldChatMessageList = new List<UserInteractionDto>();


        if (info != null)
        {
            SocialSingleton.worldChatMessageList.Add(info);
        }

        if (rabbitMQManager.iGetWorldChatMessageTip != null)//主界面
            rabbitMQManager.iGetWorldChatMessageTip.OnGetWorldChatMessageTip(info);
        if (rabbitMQManager.iGetWorldChatMessage != null)//通讯界面
            rabbitMQManager.iGetWorldChatMessage.OnGetWorldChatMessage(info);
        
    }

    /// <summary>
    /// 好友邀请
    /// </summary>
    /// <param name="message"></param>
    public void OnFriendInvitation(RMQMessageDtoRet message)
    {
        UserInteractionDto info = objectToType<UserInteractionDto>(message.content);
        SocialSingleton.RefreshServeDataFromDto_InvitationMessage_Friend(info,rabbitMQManager);

        // Only in the scene with build index 1 is the message queue asked for its next message. A
        // ServerMessageManager must exist there, since it is called without a null check. In other
        // scenes the invitation is only stored.
        if (SceneManager.GetActiveScene().buildIndex == 1)//在游戏界面中
        {
            //在游戏界面里面，通知服务器消息管理器弹出
            ServerMessageManager s = (ServerMessageManager)FindObjectOfType(typeof(ServerMessageManager));
            s.ReadNextMessage();
        }
    }
    /// <summary>
    /// 对战邀请
    /// </summary>
    /// <param name="message"></param>
    public void OnBattleInvitation(RMQMessageDtoRet message)
    {
        UserInteractionDto info = objectToType<UserInteractionDto>(message.content);
        // The battle refresh returns whether the invitation should be shown. When it is true, a
        // ServerMessageManager must be in the scene, whatever the scene index.
        bool b =SocialSingleton.RefreshServeDataFromDto_InvitationMessage_Battle(info,rabbitMQManager);

        if(b)
        {
            //收到对战邀请，且未决策，未载入的邀请，通知服务器消息显示器弹出
            ServerMessageManager s = (ServerMessageManager)FindObjectOfType(typeof(ServerMessageManager));
            s.ReadNextMessage();
        }
    }
    /// <summary>
    /// 收到好友信息
    /// </summary>
    /// <param name="message"></param>
    public void OnUserCommunication(RMQMessageDtoRet message)
    {
        UserInteractionDto info = objectToType<UserInteractionDto>(message.content);
        SocialSingleton.RefreshServeDataFromDto_ChatMessage(info);

        // The stored message raises the in-panel tip when the communication panel is open.
        // Otherwise it raises the social button's tip, with false passed in; if neither object
        // exists, nothing is shown.
        UIPanel_Communication UIChat = (UIPanel_Communication)FindObjectOfType(typeof(UIPanel_Communication));
        if (UIChat)//在通信界面中
        {
            UIChat.ShowNewMessageCommingTip(info);
        }
        else//在其他界面中
        {
            UIButton_Socialize btn = (UIButton_Socialize)FindObjectOfType(typeof(UIButton_Socialize));
            if (btn)
                btn.ShowGetMessageTips(false);
        }
    }
    /// <summary>
    /// 得到线路握手
    /// </summary>
    /// <param name="message"></param>
    public void OnUserCommunication_Echo(RMQMessageDtoRet message)
    {
        UserInteractionDto info = objectToType<UserInteractionDto>(message.content);

        // The first friend whose uid matches is marked online and gets the sender's deviceid. The
        // world and hello markers map to 在线; any other content, such as battle or helloBattle,
        // maps to 匹配中.
        if (SocialSingleton._friendList != null)
        {
            //更改好友的在线状态
            for (int i = 0; i < SocialSingleton._friendList.Count; i++)
            {
                if (SocialSingleton._friendList[i].friendBaseData.uid == info.uid)
                {
                    SocialSingleton._friendList[i].b_online = true;
                    
                    SocialSingleton._friendList[i].friendBaseData.deviceid = info.deviceid;
                    SocialSingleton._friendList[i].friendstatus = (info.content == "\\\\world\\\\" || info.content == "\\\\hello\\\\")?FriendStatusEnum.在线:FriendStatusEnum.匹配中;
                    break;
                }
            }
        }

        // Only hello and helloBattle ask for an answer. The answers sent below are world or
        // battle, which match neither marker, so two clients do not keep echoing each other.
        if (info.content == "\\\\hello\\\\" ||info.content=="\\\\helloBattle\\\\")//对方发起的握手
        {
            //对方要求握手，则需要回话
            if (SocialSingleton._friendUidList.Contains(info.uid.ToString()))
            {
                // A sender found in _friendUidList, with uid compared as a string, gets an echo at
                // deviceid.uid. It carries world when the active scene has build index 1 and
                // PhotonNetwork is not in a room, and battle otherwise. A sender not in the list
                // has the friend interaction deleted.
                rabbitMQManager.FriendCommunication_Echo(info.deviceid + "." + info.uid,( (SceneManager.GetActiveScene().buildIndex == 1 && !PhotonNetwork.inRoom))? "\\\\world\\\\":"\\\\battle\\\\");
            }
            else
            {
                //好友关系不成立
                rabbitMQManager.FriendInteractions_Delete(info.deviceid + "." + info.uid);
            }
        }
        // Every echo, including hello markers, is passed to the chat listener with false.
        if (rabbitMQManager.iGetChatMessage != null)
            rabbitMQManager.iGetChatMessage.OnGetChatMessage(info,false);
    }


    //RMQ接受的对象
    private T objectToType<T>(object obj)
    {
        // Converts a loosely typed value by serializing it to text with PublicFunctions and then
        // deserializing that text as T. Any shape the serializer can write and read back as T
        // therefore converts.
        string tempData = PublicFunctions.SerializeObject(obj);
        return PublicFunctions.DeserializeObject<T>(tempData);
    }
    private List<T> objectToTypeList<T>(object obj)
    {
        string tempData = PublicFunctions.SerializeObject(obj);
        return PublicFunctions.DeserializeObject<List<T>>(tempData);
    }

    /// <summary>
    /// 在RMQ接收界面上统一显示
    /// </summary>
    /// <param name="message"></param>
    private void ShowOnTestLevel(RMQMessageDtoRet message)
    {
        // Searches the scene for the test panel on every call. When none exists, the status post
        // is skipped and the rest of the calling handler still runs.
        test = (RabbitMQConnectTest)FindObjectOfType(typeof(RabbitMQConnectTest));

        if(test)
        {
            test.OverrideStatus("action: " + message.action + " -- ReturnCode: " + message.returncode);
        }
    }

    /// <summary>
    /// True from the moment a failed base-info upload asks for a fresh read until OnReadBaseInfo
    /// handles the player's own base info.
    /// </summary>
    bool b_inRecoveringBaseInfo = false;
}
