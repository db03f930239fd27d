/*
 * Configures a hero character through either a single-player or an online entry point, filling the
 * shared root manager's control type, camp and species, then handing name, ids, level and stats to
 * the inherited InitialComponent. The single-player path takes move speed, HP and skill base point
 * as arguments. The online path reads them from the game manager's character table at the given
 * level, and for robots scales HP by battle type. The RequireComponent attributes make Unity add
 * each listed controller to the same GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(HeroAnimatorController)), RequireComponent(typeof(HeroDamageController)), RequireComponent(typeof(HeroEffectController))]
[RequireComponent(typeof(HeroMovementController)), RequireComponent(typeof(HeroStatusController)), RequireComponent(typeof(HeroTargetController))]
[RequireComponent(typeof(HeroWeaponController)), RequireComponent(typeof(BaseSkillController))]
[RequireComponent(typeof(BaseSkillResultController))]
[RequireComponent(typeof(BaseMultiplePlayerFightingStatus))]
[RequireComponent(typeof(BaseObjectsOnBodyController))]
[RequireComponent(typeof(BaseTransmitController))]
[RequireComponent(typeof(BaseStatusListener)), RequireComponent(typeof(BasePessiveSkillDetector))]
public class HeroMainController : BaseMainController {

    public override void InitialPlayer_Single(PlayerCamp playercamp, ControlType controltype, string heroname, int heroid, int herolevel, int herooutlookid, int skillbspoint, float ms, float hp)
    {
        // The network listener is switched off on this path; the online path leaves it as it is.
        baseRootManager.networkListener.enabled = false;

        baseRootManager.controlType = controltype;
        baseRootManager.playerCamp = playercamp;
        baseRootManager.playerSpecies = Species.Hero;
        // Every control type other than Player is typed as Robot.
        baseRootManager.playerType = (controltype == ControlType.Player) ? PlayerType.Player : PlayerType.Robot;

        // Only a player-controlled hero is stored in GamePlaySingleton, so a later player hero
        // replaces an earlier one.
        if (controltype == ControlType.Player)
            GamePlaySingleton.m_baseRootManager = baseRootManager;

        // The root tag takes the camp's enum name.
        this.transform.root.tag = playercamp.ToString();

        // The spawn point index and player uid are passed as 0 on this path.
        InitialComponent(heroname, heroid, herooutlookid, 1, herolevel, skillbspoint, ms, hp, 0, 0);
    }

    /// <summary>
    /// Camp and tag are set here only for robots; for other control types playerCamp and the tag
    /// are not changed by this method.
    /// </summary>
    public override void InitialPlayer_Online(PlayerCamp playercamp, ControlType controltype, int spawnpointindex, string playername, int heroid, int herooutlookid, int herolevel, long playeruid = 0)
    {
        baseRootManager.controlType = controltype;
        baseRootManager.playerSpecies = Species.Hero;

        if (controltype == ControlType.Robot) {
            // A robot counts as enemy when its team differs from the local player's team, when its
            // team index is -1, or in ESCAPE gameplay, even on the same team.
            if (baseRootManager.networkListener.TeamIndex != PUNSingleton.OblocalPlayerTeamIndex || baseRootManager.networkListener.TeamIndex == -1 || PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.ESCAPE) {
                this.transform.root.tag = "Enemy";
                baseRootManager.playerCamp = PlayerCamp.Enemy;
            } else {
                this.transform.root.tag = "Friend";
                baseRootManager.playerCamp = PlayerCamp.Friend;
            }
        }

        int m_HeroListIndex = baseRootManager.gameplaymanager.gamemanager.CharacterIndex_To_ListIndex(heroid);
        // herolevel indexes _characterLevel directly, and the stored MoveSpeed is divided by 10,
        // e.g. 35 gives 3.5.
        float ms = ((float)baseRootManager.gameplaymanager.gamemanager.characters[m_HeroListIndex]._characterLevel[herolevel].MoveSpeed) / 10;
        float originHP = (float)baseRootManager.gameplaymanager.gamemanager.characters[m_HeroListIndex]._characterLevel[herolevel].HP;
        // HP stays unscaled for non-robots and for battles other than Cup_3v3 and Cup_AI.
        float aiDecreasedHP = originHP;

        if (controltype == ControlType.Robot) {
            if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3) {
                if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1) {
                    aiDecreasedHP = originHP * baseRootManager.gameplaymanager.gamemanager.aiManager.IQManager.AI[baseRootManager.AI_IQ].decrease_hp;
                } else if ((int)AchievementSingleton.achievement.achievements[1].progress.crrt < 3){
                    float min_hpDecreaseBase = baseRootManager.gameplaymanager.gamemanager.aiManager.IQManager.shared_hpDecreaseBase;
                    float unit_gap = (baseRootManager.gameplaymanager.gamemanager.aiManager.IQManager.AI[0].decrease_hp - baseRootManager.gameplaymanager.gamemanager.aiManager.IQManager.shared_hpDecreaseBase) / 3.0f;
                    aiDecreasedHP = originHP * (min_hpDecreaseBase + (unit_gap * (int)AchievementSingleton.achievement.achievements[1].progress.crrt));
                } else {
                    aiDecreasedHP = originHP * baseRootManager.gameplaymanager.gamemanager.aiManager.IQManager.AI[baseRootManager.AI_IQ].decrease_hp;
                }
            } else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI) {
                // Cup_AI robots use half the shared base as their multiplier.
                aiDecreasedHP = originHP * (baseRootManager.gameplaymanager.gamemanager.aiManager.IQManager.shared_hpDecreaseBase * 0.5f);
            }
        }

        // The skill base point is also read from the table at herolevel.
        InitialComponent(playername, heroid, herooutlookid, 1f, herolevel, (int)baseRootManager.gameplaymanager.gamemanager.characters[m_HeroListIndex]._characterLevel[herolevel].SkillBasePoint, ms, aiDecreasedHP, spawnpointindex, playeruid);
    }
}
