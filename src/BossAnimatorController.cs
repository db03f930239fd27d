/*
 * Plays the boss's one-off "special" animations as its HP falls past thresholds in the
 * playAnimBaseHp table, plus the fixed Sleep/Awake/IntoCrazy/Damage/Death clips. Each frame
 * Inherit_Update checks the table; a hit entry goes through PlaySpecialAnim, which either
 * broadcasts it over the network or calls PlaySpeAnimLocally. That local call puts the boss in
 * BREAKING and halts its movement.
 */
using UnityEngine;

public class BossAnimatorController : BaseAnimatorController
{
    public PlayAnimBaseHP[] playAnimBaseHp;//动画表
    public override void Inherit_Update()
    {
        if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD || PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
        {
            return;
        }
        // Entries are tested in array order and the break fires at most one special animation per
        // frame. If HP drops past two thresholds at once, the second plays on a later frame.
        foreach (PlayAnimBaseHP p in playAnimBaseHp)
        {
            if (baseRootManager.damageController.ObHP <= p.HP && p.b_played == false)
            {
                PlaySpecialAnim(p);
                break;
            }
        }
    }

    public override void Initial()
    {
        // Only the first entry gets a derived threshold: half the starting HP, truncated to int.
        // For example, 1001 initial HP gives 500.
        playAnimBaseHp[0].HP = (int)(baseRootManager.damageController.ObInitialHP * 0.5f);
    }

    public override void Anim_Special(string anim)
    {
        animator.Play(anim);
    }
    public override void Anim_Sleep()
    {
        animator.Play("Sleep");
    }
    public override void Anim_Awake()
    {
        animator.Play("Awake");
    }
    public override void Anim_IntoCrazy()
    {
        animator.Play("IntoCrazy");
    }

    public override void Anim_Damage()
    {
        animator.Play("Damage");
    }

    public override void Anim_Death()
    {
        animator.Play("Death");
    }

    public void PlaySpecialAnim(PlayAnimBaseHP p)
    {

        // Only the master client in a networked game transmits. Offline play and non-master
        // clients play the clip directly.
        if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient)
        {
            baseRootManager.transmitController.TransmitPlaySpecialAnim(p.AnimName);
        }
        else
        {
            PlaySpeAnimLocally(p.AnimName);
        }
        // Set on both paths, so each table entry triggers at most once for this instance.
        p.b_played = true;
    }

    public override void PlaySpeAnimLocally(string name)
    {
        if (name == "IntoCrazy")
        {
            baseRootManager.effectController.SpawnOnCrazy();
        }
        // forceBreakingAnim keeps the clip name. Stopping steering and snapping the moving target
        // onto the body keeps the boss from walking on during the animation.
        baseRootManager.characterstatus = FightingCharacterStatus.BREAKING;
        forceBreakingAnim = name;
        Anim_Special(name);
        baseRootManager.movementController.StopSteerable();
        baseRootManager.m_MovingTarget.position = baseRootManager.m_CharacterMain.position;
    }
}
