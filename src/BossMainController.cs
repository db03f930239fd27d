/*
 * Sets up a boss character for single-player or online play, and guarantees the full set of boss
 * and base components through RequireComponent. Both entry points force the boss into the Enemy
 * camp with Boss type and species and tag the root "Enemy". They read the tier's HP and name from
 * the daily-challenge boss table and grow the body with the tier. Then they hand off to
 * InitialComponent, which drives the per-component setup overrides below. Movement, skill and
 * target setup are empty here.
 */
using UnityEngine;
[RequireComponent(typeof(BossAnimatorController))]
[RequireComponent(typeof(BossDamageController))]
[RequireComponent(typeof(BossEffectController))]
[RequireComponent(typeof(BossMovementController))]
[RequireComponent(typeof(BossStatusController))]
[RequireComponent(typeof(BossTargetController))]
[RequireComponent(typeof(BossWeaponController))]
[RequireComponent(typeof(BossSkillController))]
[RequireComponent(typeof(BaseSkillResultController))]
[RequireComponent(typeof(BaseMultiplePlayerFightingStatus))]
[RequireComponent(typeof(BaseObjectsOnBodyController))]
[RequireComponent(typeof(BaseTransmitController))]
[RequireComponent(typeof(BaseStatusListener))]
[RequireComponent(typeof(BasePessiveSkillDetector))]
public class BossMainController : BaseMainController
{
    public override void InitialPlayer_Single(PlayerCamp playercamp, ControlType controltype, string heroname = "Boss", int heroid = 10101, int herolevel = 0, int herooutlookid = 0, int skillbspoint = 0, float ms = 0f, float hp = 0f)
    {
        // Single-player bosses turn off their network listener. BossDamageController's HPChange
        // then reports a kill only in casual training.
        baseRootManager.networkListener.enabled = false;
        baseRootManager.controlType = controltype;
        baseRootManager.playerType = PlayerType.Boss;
        // The playercamp argument is not used; a boss is always Enemy.
        baseRootManager.playerCamp = PlayerCamp.Enemy;
        baseRootManager.playerSpecies = Species.Boss;
        baseRootManager.m_BossTier = PlayerGameDataSingleton.playergamedata_antiBossData.crrttier;
        transform.root.tag = "Enemy";
        // The tier comes from the saved anti-boss data. The hp argument is overwritten with that
        // tier's BossHP from the daily-challenge table.
        hp = (float)baseRootManager.gameplaymanager.gamemanager.dailyChallenge_Boss[PlayerGameDataSingleton.playergamedata_antiBossData.crrttier].BossHP;
        // Size grows 0.3 per tier from 0.7. For example, tier 0 gives 0.7 and tier 2 gives 1.3;
        // BossEffectController.InitialOutlook later applies this as the mesh scale.
        float size = 0.7f + ((int)PlayerGameDataSingleton.playergamedata_antiBossData.crrttier * 0.3f);
        InitialComponent(baseRootManager.gameplaymanager.gamemanager.dailyChallenge_Boss[PlayerGameDataSingleton.playergamedata_antiBossData.crrttier].BossTierName, heroid, 0, size, 0, 0, 0, hp);
    }
    public override void InitialPlayer_Online(PlayerCamp playercamp, ControlType controltype,  int spawnpointindex, string playername = "Boss", int heroid = 10101, int herooutlookid = 0, int bosstier = 0, long playeruid = 0)
    {
        baseRootManager.controlType = controltype;
        baseRootManager.playerCamp = PlayerCamp.Enemy;
        baseRootManager.playerSpecies = Species.Boss;
        baseRootManager.m_BossTier = bosstier;
        baseRootManager.playerType = PlayerType.Boss;
        transform.root.tag = "Enemy";
        // Same table lookup as single-player, but the tier comes from the bosstier parameter, so
        // every client must pass the same tier to get the same HP and size.
        float hp = (float)baseRootManager.gameplaymanager.gamemanager.dailyChallenge_Boss[bosstier].BossHP;
        float size = 0.7f + ((int)bosstier * 0.3f);
        InitialComponent(baseRootManager.gameplaymanager.gamemanager.dailyChallenge_Boss[bosstier].BossTierName, heroid, 0, size, 0, 0, 0, hp);
    }
    public override void InitialComponent_Staus()
    {
        baseRootManager.statusController.InitialStatus();
    }
    public override void InitialComponent_Effect(string playername, int heroid, int herooutlookid, float size, string preName)
    {
        if (baseRootManager.effectController)
        {
            baseRootManager.effectController.InitialCharacterHUD();
            baseRootManager.effectController.InitialCharacterTargetMesh();
            // The HUD and target markers are set up before the outlook. The outlook's scale and
            // outline shader come last.
            baseRootManager.effectController.InitialOutlook(heroid, herooutlookid, size , preName);
        }

    }
    public override void InitialComponent_Damage(float herohp)
    {
        if (baseRootManager.damageController)
        {
            baseRootManager.damageController.InitialHP(herohp);
        }
    }
    public override void InitialComponent_Movement(float heroms)
    {

    }
    public override void InitialComponent_Skill(int basepoint)
    {
    }
    public override void InitialComponent_Target()
    {
    }
    public override void InitialComponent_Weapon()
    {
        baseRootManager.weaponController.InitialWeaponPhotonViewId();
    }

    public override void InitialComponent_Animator() {
        // Runs BossAnimatorController.Initial, which reads the damage controller's initial HP. HP
        // should already be set by InitialComponent_Damage when this is called.
        baseRootManager.animatorController.Initial();
    }
}
