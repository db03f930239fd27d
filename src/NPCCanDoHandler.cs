/*
 * Drives an NPC's movement goal and timed actions from the capability flags in its target
 * handler's whatICan settings. WhatCanDo_WithMoving sets m_MovingTarget by testing, in priority
 * order, spring healing, retreat to the spring, nearby buff items, strong or force-chase targets,
 * hiding in grass nodes, chasing the locked target, and finally the current patrol node; it
 * returns at the first that applies. WhatCanDo_WithBehaviour runs the skill, roll and
 * weapon-switch timers. FixedUpdate moves the character by fixedTranslate, where a roll sets a
 * velocity and Vector3.down * 100 means no movement.
 */
using UnityEngine;
using PathologicalGames;
using Photon;
using Apex.WorldGeometry;
using Apex.Pathing.Serialization;
using Apex.Steering.Components;
using CodeStage.AntiCheat.ObscuredTypes;

public class NPCCanDoHandler : MonoBehaviour {
    /// <summary>
    /// Absolute Time.time after which the next skill may be deployed; 0 disables skill deployment.
    /// </summary>
    public float timer_DeploySkill;
    /// <summary>
    /// Absolute Time.time of the next roll; 0 disables rolling.
    /// </summary>
    public float timer_Roll;
    /// <summary>
    /// 0 means no weapon switch is pending; otherwise it is the time at which the switch happens.
    /// </summary>
    float time_SwitchWeapon;

    /// <summary>
    /// Time until which the current hiding spot is kept before a new one is picked.
    /// </summary>
    float timer_HideInCao; 
    /// <summary>
    /// Time of the next random-hide roll.
    /// </summary>
    float timer_RandomHideInCao;
    NPCCaoPoint tmpHidingCao;
    /// <summary>
    /// Set once the NPC has moved on from tmpHidingCao to one of its secondary points during the
    /// current hide.
    /// </summary>
    bool b_goToNextTmpCao;

    /// <summary>
    /// World velocity applied per second in FixedUpdate; the value (0, -100, 0) equals Vector3.down
    /// * 100, which means no movement.
    /// </summary>
    public Vector3 fixedTranslate = new Vector3(0, -100f, 0);

    ROOTPlayerManager rootplayermanager;
    SteerForPathComponent steerforpath;

    /// <summary>
    /// Force-chase conditions are checked at most once every 5 seconds against this time.
    /// </summary>
    float timer_ForceChaseAtk;

    /// <summary>
    /// Set by StandOnSpringTillFullHP and cleared in WhatCanDo_WithMoving when healing ends.
    /// </summary>
    public bool b_inSpringHealing; 
    public bool b_BackToSpring;

    PUNPropsControl[] propCtrls;

    GamePlayManager gameplaymanager;

    /// <summary>
    /// Looks up the root's components; the first roll and first skill are scheduled at five times
    /// their configured delays, so they start later than the ones that follow.
    /// </summary>
    void Start () {
        steerforpath = transform.root.GetComponentInChildren<SteerForPathComponent>();
        rootplayermanager = transform.root.GetComponentInChildren<ROOTPlayerManager>();
        gameplaymanager = GameObject.FindObjectOfType(typeof(GamePlayManager)) as GamePlayManager;

        // For example, a rolling range of 2 to 4 puts the first roll 10 to 20 seconds after start.
        timer_Roll = Time.time + UnityEngine.Random.Range(rootplayermanager.npctargethandler.whatICan.timer_rolling_range.min, rootplayermanager.npctargethandler.whatICan.timer_rolling_range.max) * 5;

        // When a delay list exists, the skill cycle starts at index 0 and uses that entry's delay.
        if (rootplayermanager.npctargethandler.whatICan.b_ICanDeploySkill && rootplayermanager.npctargethandler.whatICan.skillCond.timer_deploySkill != null && rootplayermanager.npctargethandler.whatICan.skillCond.timer_deploySkill.Length > 0)
        {
            rootplayermanager.npctargethandler.whatICan.crrt_deployskillnum = 0;
            rootplayermanager.npctargethandler.whatICan.timer_deployskill = rootplayermanager.npctargethandler.whatICan.skillCond.timer_deploySkill[rootplayermanager.npctargethandler.whatICan.crrt_deployskillnum];
        }

        // A delay of 0 leaves timer_DeploySkill at 0, which keeps skills off in
        // WhatCanDo_WithBehaviour.
        if (rootplayermanager.npctargethandler.whatICan.timer_deployskill != 0) {
            timer_DeploySkill = Time.time + rootplayermanager.npctargethandler.whatICan.timer_deployskill * 5;
        }
    }

    public void StandOnSpringTillFullHP() {
        b_inSpringHealing = true;
    }

    void FixedUpdate () {
        // No movement happens before the match begins.
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.None || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown)
        {
            return;
        }

        // && binds tighter than ||, so this means the main player exists and is dead, or the match
        // is finished; translating by zero leaves the character where it is.
        if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.b_IamReallyDead || PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
        {
            rootplayermanager.m_Character.transform.Translate(fixedTranslate * 0, Space.World);
            return;
        }


        //check the character animator, for it will be set null when died on Character Control script.
        if (!rootplayermanager.characteranimator)
        {
            return;
        }

        if (rootplayermanager.characterstatus == FightingCharacterStatus.DEAD || rootplayermanager.b_IamReallyDead)
        {
            // Death sets the no-movement value, so a roll in progress stops.
            fixedTranslate = Vector3.down * 100;
        }

       

        //if need to translate
        if (fixedTranslate != (Vector3.down * 100))
        {
            // Scaled by deltaTime, so a roll speed of 30 moves 30 units per second along the roll
            // direction; the facing is reset to the character's own rotation.
            rootplayermanager.m_Character.transform.Translate(fixedTranslate * Time.deltaTime, Space.World);
            rootplayermanager.m_FacingMain.localRotation = Quaternion.identity;
        }

        
    }


    #region Decide can do what things

    /// <summary>
    /// Each branch that picks a goal returns, so later branches only run when earlier ones did not
    /// apply.
    /// </summary>
    public void WhatCanDo_WithMoving() {

        // Cleared on every call; only the force-chase branch below sets it back to true.
        rootplayermanager.npctargethandler.whatICan.b_nowForceChaseAttk = false;

        //initial the fix translate to move
        if (!rootplayermanager.b_inRolling)
        {
            // The roll velocity survives only while b_inRolling is set; otherwise movement stops
            // here.
            fixedTranslate = Vector3.down * 100;
        }


        //in healing
        if (b_inSpringHealing)
        {
            // Healing ends at full HP or when the NPC leaves the spring; the method returns either
            // way, so no other goal is picked while healing.
            if (rootplayermanager.damagemanager.ObHP >= rootplayermanager.damagemanager.ObInitialHP || !rootplayermanager.damagemanager.b_inSpring)
            {
                rootplayermanager.characteranimator.m_InChasing = false;
                b_inSpringHealing = false;
                b_BackToSpring = false;
            }
            return;
        }

        if (rootplayermanager.npctargethandler.whatICan.b_ICanBackToSpring) {
            // Retreat starts below a third of initial HP; with 300 initial HP that is under 100.
            // Without a spring flag, the flag is still set but the method falls through to the
            // next branches.
            if (rootplayermanager.damagemanager.ObHP < rootplayermanager.damagemanager.ObInitialHP / 3)
            {
                b_BackToSpring = true;

                rootplayermanager.characteranimator.m_InChasing = false;
                if (rootplayermanager.npctargethandler.m_SpringFlag != null) {
                    rootplayermanager.m_MovingTarget.position = rootplayermanager.npctargethandler.m_SpringFlag.position;
                    return;
                }
            }
            else {
                b_BackToSpring = false;
            }
        }


        //can I get buff, foreach items and find the one which is close about 35 radius.
        if (rootplayermanager.npctargethandler.whatICan.b_ICanGetBuff) {

            Transform buffItem = null;
            
            if (gameplaymanager && gameplaymanager.m_items != null && gameplaymanager.m_items.Count > 0)
            {
                // Takes the first item in list order within 35 units, not the nearest one.
                for (int i = 0; i < gameplaymanager.m_items.Count; i ++) {
  
                    if (gameplaymanager.m_items[i] != null)
                    {
                        float dis = Vector3.Distance(gameplaymanager.m_items[i].transform.position, rootplayermanager.m_Character.transform.position);
                        if (dis <= 35) {
                            buffItem = gameplaymanager.m_items[i].transform;
          
                            break;
                        }
                    }
                }

                if (buffItem != null)
                {
                    rootplayermanager.m_MovingTarget.position = buffItem.position;
                    return;
                }
            }
        }



        //if there is a force chase target, touch and go...
        if (AIManagerSingleton.AI != null && AIManagerSingleton.AI.AIs != null && AIManagerSingleton.AI.AIs.Count > 0)
        {
            Transform touchtarget = null;

            // An Enemy-tagged NPC chases the first friendly strong target, and a Friend-tagged one
            // chases the first enemy strong target.
            if (rootplayermanager.playerFightStatus.playerstatus.m_rootTag == "Enemy" && AIManagerSingleton.AI_StrongTarget_Friend != null && AIManagerSingleton.AI_StrongTarget_Friend.Count > 0)
            {
                touchtarget = AIManagerSingleton.AI_StrongTarget_Friend[0];
            }
            else if (rootplayermanager.playerFightStatus.playerstatus.m_rootTag == "Friend" && AIManagerSingleton.AI_StrongTarget_Enemy != null && AIManagerSingleton.AI_StrongTarget_Enemy.Count > 0)
            {
                touchtarget = AIManagerSingleton.AI_StrongTarget_Enemy[0];
            }

            if (touchtarget != null)
            {
                // Offsets the goal by up to 20 units on x and z, drawn anew on every call.
                Vector3 randomChasing = new Vector3(UnityEngine.Random.Range(-20f, 20f), 0, UnityEngine.Random.Range(-20f, 20f));
                rootplayermanager.m_MovingTarget.position = touchtarget.transform.position + randomChasing;
                return;
            }
            else
            {
                // Without a strong target, the locked target is chased only while
                // b_ForceChaseTarget is set.
                if (rootplayermanager.m_LockingTarget != null && rootplayermanager.b_ForceChaseTarget)
                {
                    Vector3 randomChasing = new Vector3(UnityEngine.Random.Range(-20f, 20f), 0, UnityEngine.Random.Range(-20f, 20f));
                    rootplayermanager.m_MovingTarget.position = rootplayermanager.m_LockingTarget.transform.position + randomChasing;
                    return;
                }
            }
        }



        //if I can hide in cao
        if (rootplayermanager.npctargethandler.whatICan.b_ICanHideInCao && 
            rootplayermanager.npctargethandler.whatICan.timer_hide_range.min < rootplayermanager.npctargethandler.whatICan.timer_hide_range.max)
        {
            bool b_randomhide = false;
            //icanto grass but grass switcher would control, not let player to know this ai is in the gousi
            //every 5~15 seconds, would had one ai to hid in grass
            if (Time.time > timer_RandomHideInCao)
            {
                // Every 5 to 15 seconds there is a 1 in 6 chance of hiding, since Range(0, 6)
                // returns 0 to 5. b_randomhide is local, so a random hide only affects the call in
                // which it is rolled.
                timer_RandomHideInCao = Time.time + UnityEngine.Random.Range(5f, 15f);
                b_randomhide = (UnityEngine.Random.Range(0, 6) == 0) ? true : false;
                // Resetting the hide timer makes the block below pick a spot at once.
                timer_HideInCao = 0;
            }
            
            //hp < 50%, don't tend to fight, hide first...
            if (rootplayermanager.damagemanager.ObHP < rootplayermanager.damagemanager.ObInitialHP / 2 || b_randomhide)
            {
                rootplayermanager.characteranimator.m_InChasing = false;
              
                if (Time.time > timer_HideInCao)
                {
                    // A coin flip that can make a covered NPC move to a new node anyway.
                    bool grassMonster = (UnityEngine.Random.Range(0, 2) == 0) ? true : false;

                    // Hold time for the chosen spot, drawn from the hide range.
                    timer_HideInCao = Time.time + UnityEngine.Random.Range(rootplayermanager.npctargethandler.whatICan.timer_hide_range.min, rootplayermanager.npctargethandler.whatICan.timer_hide_range.max);
                    rootplayermanager.weaponhandler.weaponcontroller.SwitchWeapon(rootplayermanager.weaponhandler.weaponcontroller.CurrentWeapon + 1);

                    if (!rootplayermanager.b_IamAI && rootplayermanager.npcstatusctl.vfx_lockingt.activeSelf)
                    {
                        rootplayermanager.npcstatusctl.vfx_lockingt.SetActive(false);
                    }

                    b_goToNextTmpCao = false;
                    // A new node is chosen when the NPC is not under cover, is forced to show up,
                    // or wins the coin flip. caoNodes must not be empty, since Range(0, 0) returns
                    // 0 and index 0 would not exist.
                    if (!rootplayermanager.b_IamUnderCovered || rootplayermanager.b_forceShowUp || grassMonster)
                    {
                        tmpHidingCao = rootplayermanager.npctargethandler.whatICan.caoNodes[UnityEngine.Random.Range(0, rootplayermanager.npctargethandler.whatICan.caoNodes.Length)];
                        rootplayermanager.m_MovingTarget.position = tmpHidingCao.transform.position;
                    }
                }
                // Under cover, a forced show-up clears the timer so the next call picks again;
                // otherwise the NPC moves once per hide to a random secondary point of its node.
                if (rootplayermanager.b_IamUnderCovered) {

                    if (rootplayermanager.b_forceShowUp)
                    {
                        timer_HideInCao = 0;
                    }
                    else if (!rootplayermanager.b_forceShowUp)
                    {
                        if (!b_goToNextTmpCao) {

                            b_goToNextTmpCao = true;
                            if (tmpHidingCao != null)
                            {
                                if (tmpHidingCao.sendaryTmpPoint != null && tmpHidingCao.sendaryTmpPoint.Length > 0) {                   
                                    Transform sendaryTmpCao = tmpHidingCao.sendaryTmpPoint[UnityEngine.Random.Range(0, tmpHidingCao.sendaryTmpPoint.Length)];
                                    if (sendaryTmpCao != null)
                                    {
                                        rootplayermanager.m_MovingTarget.position = sendaryTmpCao.position;
                                    }
                                }
                            }
                        }

                        if (!rootplayermanager.b_IamAI && rootplayermanager.npcstatusctl.vfx_lockingt.activeSelf)
                        {
                            rootplayermanager.npcstatusctl.vfx_lockingt.SetActive(false);
                        }

                    }

                    
                }

                // While hiding, chasing and patrol are skipped.
                return;
            }
        }
        


        //if I can hitter and there is an target near, then go to him.
        if (rootplayermanager.npctargethandler.whatICan.b_ICanSee && rootplayermanager.npctargethandler.whatICan.b_ICanFire && rootplayermanager.m_LockingTarget != null)
        {
            // Each of the three conditions below counts only when its threshold is above 0; a
            // threshold of 0 or less lets it pass.
            if (rootplayermanager.npctargethandler.whatICan.b_ForceChaseAttack) {

                bool b_forceChaseAttk_WithMyHp = false;
                if (rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_myHpRate > 0f) {

                    // For example, c_myHpRate 0.5 with 60 of 100 HP gives 0.6, which passes.
                    if ((float)rootplayermanager.damagemanager.ObHP * 1f / (float)rootplayermanager.damagemanager.ObInitialHP > rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_myHpRate)
                    {
                        b_forceChaseAttk_WithMyHp = true;
                    }
                }

                bool b_forceChaseAttk_WithEnemyHp = false;
                if (rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_enemyHpRate > 0f)
                {
                    if (rootplayermanager.m_LockingTarget.GetComponentInParent<ROOTPlayerManager>()) { 
                        ROOTPlayerManager enemyplayer = rootplayermanager.m_LockingTarget.GetComponentInParent<ROOTPlayerManager>();
                        // Passes when the enemy's HP fraction is below the threshold; for example,
                        // 0.3 passes at 20 of 100 HP.
                        if ((float)enemyplayer.damagemanager.ObHP * 1f / (float)enemyplayer.damagemanager.ObInitialHP < rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_enemyHpRate)
                        {
                            b_forceChaseAttk_WithEnemyHp = true;
                        }
                    }
                }

                bool b_forceChaseAttk_WithEnemyDis = false;
                if (rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_enemyDistance > 0f)
                {
                    float dis = Vector3.Distance(rootplayermanager.m_LockingTarget.position, rootplayermanager.m_Character.position);
                    if (dis < rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_enemyDistance)
                    { 
                        b_forceChaseAttk_WithEnemyDis = true;
                    }
                }

                bool b_Cond_Time = false;
                // The timer moves on even when the other conditions fail, so the check happens at
                // most every 5 seconds.
                if (Time.time > timer_ForceChaseAtk) {
                    timer_ForceChaseAtk = Time.time + 5;
                    b_Cond_Time = true;
                }

                //if meet the condition
                if (b_Cond_Time) { 
                    // All three conditions must pass; if every threshold is 0 or less, a force
                    // chase starts every 5 seconds while a target is locked.
                    if ((b_forceChaseAttk_WithMyHp && rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_myHpRate > 0f) || rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_myHpRate <= 0f) { 
                        if ((b_forceChaseAttk_WithEnemyHp && rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_enemyHpRate > 0f) || rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_enemyHpRate <= 0f) { 
                            if ((b_forceChaseAttk_WithEnemyDis && rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_enemyDistance > 0f) || rootplayermanager.npctargethandler.whatICan.ForceChaseAttkCond.c_enemyDistance <= 0f) { 

                                rootplayermanager.npctargethandler.whatICan.b_nowForceChaseAttk = true;
                                rootplayermanager.m_MovingTarget.position = rootplayermanager.m_LockingTarget.position;
                                return;
                            }
                        }
                    }
                }
            }


            // NPCs that cannot attack while moving head straight for the locked target; the others
            // fall through to patrol.
            if (!rootplayermanager.npctargethandler.whatICan.b_ICanMovingAttack)
            {
                rootplayermanager.m_MovingTarget.position = rootplayermanager.m_LockingTarget.position;
                return;
            }
        }

        // Patrol copies the node's x and z but keeps the moving target's own height.
        Vector3 pos = new Vector3(rootplayermanager.npctargethandler.crrtPatrolNode.position.x, rootplayermanager.m_MovingTarget.transform.position.y, rootplayermanager.npctargethandler.crrtPatrolNode.position.z);
        if (rootplayermanager.m_MovingTarget.position != pos) {
            // While chasing, only NPCs with b_IamAI set are sent back to the patrol node.
            if (!rootplayermanager.characteranimator.m_InChasing || rootplayermanager.b_IamAI)
            {
                rootplayermanager.m_MovingTarget.position = pos;

            }
        }
    }

    public void WhatCanDo_WithBehaviour()
    {
        //DeployingSkill
        if (rootplayermanager.npctargethandler.whatICan.b_ICanDeploySkill && rootplayermanager.npctargethandler.whatICan.timer_deployskill != 0 && timer_DeploySkill != 0 && Time.time > timer_DeploySkill)
        {
            bool b_meetSkillCond = true;

            // Passes only at or below this fraction of initial HP; for example, 0.3 of 1000 needs
            // HP of 300 or less. A value of 0 ignores this condition.
            if (rootplayermanager.npctargethandler.whatICan.skillCond.skillDeployCond.c_myHpRate != 0 && rootplayermanager.damagemanager.ObHP > rootplayermanager.damagemanager.ObInitialHP * rootplayermanager.npctargethandler.whatICan.skillCond.skillDeployCond.c_myHpRate)
            {
                b_meetSkillCond = false;
            }

            // With no locked target, or a target without a ROOTPlayerManager, this condition
            // passes. The distance condition below fails in that case instead.
            if (rootplayermanager.npctargethandler.whatICan.skillCond.skillDeployCond.c_enemyHpRate != 0 && rootplayermanager.m_LockingTarget != null)
            {
                if (rootplayermanager.m_LockingTarget.GetComponentInParent<ROOTPlayerManager>())
                {
                    ROOTPlayerManager enemyplayer = rootplayermanager.m_LockingTarget.GetComponentInParent<ROOTPlayerManager>();
                    if ((float)enemyplayer.damagemanager.ObHP * 1f / (float)enemyplayer.damagemanager.ObInitialHP > rootplayermanager.npctargethandler.whatICan.skillCond.skillDeployCond.c_enemyHpRate)
                    {
                        b_meetSkillCond = false;
                    }
                }
            }

            // Fails when the target is farther than c_enemyDistance or there is no target.
            if (rootplayermanager.npctargethandler.whatICan.skillCond.skillDeployCond.c_enemyDistance != 0)
            {
                if (rootplayermanager.m_LockingTarget != null)
                {
                    float dis =Vector3.Distance(rootplayermanager.m_Character.transform.position, rootplayermanager.m_LockingTarget.transform.position);
                    if (dis > rootplayermanager.npctargethandler.whatICan.skillCond.skillDeployCond.c_enemyDistance)
                    {
                        b_meetSkillCond = false;
                    }
                }
                else
                {
                    b_meetSkillCond = false;
                }
            }


            if (b_meetSkillCond)
            {
                bool b_lastSkill = false;
                float skillDelay = rootplayermanager.npctargethandler.whatICan.timer_deployskill;

                if (rootplayermanager.npctargethandler.whatICan.skillCond.timer_deploySkill == null || rootplayermanager.npctargethandler.whatICan.skillCond.timer_deploySkill.Length == 0)
                {
                    // Each draw is taken from the configured value, so 4 gives 4 to 8 every time.
                    skillDelay = UnityEngine.Random.Range(rootplayermanager.npctargethandler.whatICan.timer_deployskill, rootplayermanager.npctargethandler.whatICan.timer_deployskill * 2);
                }
                else { 
                    // With a list of 3 delays at index 2, b_lastSkill is true and the index wraps
                    // to 0, whose delay is used for the next wait.
                    b_lastSkill = (rootplayermanager.npctargethandler.whatICan.crrt_deployskillnum == rootplayermanager.npctargethandler.whatICan.skillCond.timer_deploySkill.Length - 1) ? true : false;
                    rootplayermanager.npctargethandler.whatICan.crrt_deployskillnum = rootplayermanager.npctargethandler.whatICan.crrt_deployskillnum + 1;
                    rootplayermanager.npctargethandler.whatICan.crrt_deployskillnum = rootplayermanager.npctargethandler.whatICan.crrt_deployskillnum % rootplayermanager.npctargethandler.whatICan.skillCond.timer_deploySkill.Length;
                    rootplayermanager.npctargethandler.whatICan.timer_deployskill = rootplayermanager.npctargethandler.whatICan.skillCond.timer_deploySkill[rootplayermanager.npctargethandler.whatICan.crrt_deployskillnum];
                    skillDelay = rootplayermanager.npctargethandler.whatICan.timer_deployskill;
                }

                // Later skills wait their raw delay, not the fivefold wait used in Start.
                timer_DeploySkill = Time.time + skillDelay;
                rootplayermanager.npcstatusctl.b_switcherDeploySkill = false;

                //if his connecting to network and he is an AI, let xmaster to spawn monsters of main player, otherwise(LOGON by his phone), spawn locally.
                if (GamePlaySingleton.b_ConnectNetwork && rootplayermanager.b_IamAI)
                {
                    // The argument is -2 for the last skill in the cycle and -1 otherwise.
                    rootplayermanager.characterskillhandler.PreCheck_SkillExcuteCondition(b_lastSkill ? -2 : -1);
                }
                else
                {
                    rootplayermanager.characterskillhandler.DeploySkillLocally(b_lastSkill ? -2 : -1);
                }
            }
        }

        //roollingThings
        if (rootplayermanager.npctargethandler.whatICan.b_ICanRoll && timer_Roll != 0 && Time.time > timer_Roll)
        {
            // Rolls only while moving or firing; otherwise the expired timer stays set, so a roll
            // happens as soon as either starts.
            if (rootplayermanager.b_inMoving || rootplayermanager.b_inFiring) {
                timer_Roll = 0;
                timer_Roll = Time.time + UnityEngine.Random.Range(rootplayermanager.npctargethandler.whatICan.timer_rolling_range.min, rootplayermanager.npctargethandler.whatICan.timer_rolling_range.max);

                // The timer restarts even when cover or a forced show-up blocks the roll.
                if (!rootplayermanager.b_IamUnderCovered && !rootplayermanager.b_forceShowUp) {
                    rootplayermanager.basestatusctl.Roll();
                    // The velocity follows the character's forward direction and is applied in
                    // FixedUpdate until WhatCanDo_WithMoving clears it once b_inRolling is off.
                    fixedTranslate = rootplayermanager.m_Character.TransformDirection(Vector3.forward) * rootplayermanager.basestatusctl.rollSpeed;
                }
            }
        }

        //switchWeapon
        if (rootplayermanager.npctargethandler.whatICan.b_SwitchWeapon && rootplayermanager.weaponhandler.weaponcontroller.GetCurrentWeapon() != null &&
            rootplayermanager.weaponhandler.weaponcontroller.GetCurrentWeapon().Reloading && time_SwitchWeapon == 0)
        {
            // A reload schedules a switch one second later; the zero check stops it from being
            // scheduled again during the same reload.
            time_SwitchWeapon = Time.time + 1f;
        }

        // Fires once after the delay and then resets to 0.
        if (time_SwitchWeapon < Time.time && time_SwitchWeapon != 0) {
            time_SwitchWeapon = 0;
            rootplayermanager.weaponhandler.weaponcontroller.SwitchWeapon(rootplayermanager.weaponhandler.weaponcontroller.CurrentWeapon + 1);
        }
    }
    #endregion

}
