/*
 * Decides each frame whether the character counts as hidden near the objects in
 * gameplaymanager.m_CaoControl, switches those objects on or off through Turn (offline) or
 * TurnToTransparent (networked), and stores the result in rootplayermanager.b_IamUnderCovered,
 * which Update hands to the effect handler. Unity collision and trigger callbacks handle
 * everything the character touches: item pickups, contact damage, revealing a hidden character,
 * bot self-destruct hits, patrol advance, the kill box, the finish line and scene-prop damage. All
 * of it reads and writes state on the ROOTPlayerManager found at the transform root in Start, so
 * that lookup must succeed before any other callback runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterCollisionController : MonoBehaviour {

    /// <summary>
    /// Found on the transform root in Start; Update and DetectingBrushAround use it without a null
    /// check, while the collision and trigger handlers check it only in some sections.
    /// </summary>
    private ROOTPlayerManager rootplayermanager;
    /// <summary>
    /// One flag per m_CaoControl entry, set when this character switched that entry on. It is
    /// allocated on the first detection pass with the array length at that moment and never
    /// resized.
    /// </summary>
    private bool[] switchers_InBush;
    /// <summary>
    /// Seconds both coroutines wait before they re-check b_IamUnderCovered.
    /// </summary>
    public float delayTime=1.0f;

	// Use this for initialization 
	void Start () {
        rootplayermanager = transform.root.GetComponent<ROOTPlayerManager>();
    }
	
	// Update is called once per frame
	void Update () {
        // Only NPC and SELF_PLAYER types run detection. Because && binds tighter than ||, the
        // inner test reads (main player root exists and is this root) or b_IamAI.
        if (rootplayermanager.playerType == PlayerType.NPC || rootplayermanager.playerType == PlayerType.SELF_PLAYER)
        {
            if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.transform == transform.root || rootplayermanager.b_IamAI) 
            {
                DetectingBrushAround();
            }
        }

        //This can switch the 3D character visual appearance
        if (rootplayermanager.charactereffecthandler)
        {
            // b_forceShowUp overrides cover: a covered but forced character is passed false and
            // shown normally.
            rootplayermanager.charactereffecthandler.UnderCoveredOrNot(rootplayermanager.b_IamUnderCovered && !rootplayermanager.b_forceShowUp);
        }
	}

    private void DetectingBrushAround()
    {
        // Becomes true only when some entry lies within 3.5 units; later it may be cleared again
        // by the ownership check at the end.
        bool b_USeeGra = false;

        // Stays -1 when nothing is within 3.5 units. Because of the break, the first such entry in
        // array order is picked, not the nearest one.
        int nCaoId = -1;

        if (rootplayermanager.gameplaymanager.m_CaoControl != null)
        {
            for (int i = 0; i < rootplayermanager.gameplaymanager.m_CaoControl.Length; i++)
            {
                if (rootplayermanager.gameplaymanager.m_CaoControl[i] != null && Vector3.Distance(rootplayermanager.m_Character.transform.position, 
                    rootplayermanager.gameplaymanager.m_CaoControl[i].transform.position) < 3.5f)
                {
                    b_USeeGra = true;
                    nCaoId = i;
                    break;
                }
            }
        }

        
        // Second pass: every entry within 9 units is switched on, and entries this character had
        // switched on are switched off once it moves away.
        if (rootplayermanager.gameplaymanager.m_CaoControl != null && rootplayermanager.gameplaymanager.m_CaoControl.Length > 0)
        {
            if (switchers_InBush == null)
            {
                switchers_InBush = new bool[rootplayermanager.gameplaymanager.m_CaoControl.Length];
            }

            for (int i = 0; i < rootplayermanager.gameplaymanager.m_CaoControl.Length; i++)
            {
                if (rootplayermanager.gameplaymanager.m_CaoControl[i] != null)
                {
                    // Maps position id 0 to 1 and 1 to 0; the flag-off branch below maps it back
                    // with the same formula.
                    int oppositeTeamId = (rootplayermanager.playerFightStatus.playerstatus.m_posid + 1)%2;

                    // The wider 9-unit radius only applies while b_USeeGra holds. For example,
                    // standing 3 units from entry A and 7 from entry B switches both on, but
                    // standing 7 from both switches neither.
                    if (Vector3.Distance(rootplayermanager.m_Character.transform.position,
                        rootplayermanager.gameplaymanager.m_CaoControl[i].transform.position) < 9.0f && b_USeeGra)
                    {
                        switchers_InBush[i] = true;

                        // An entry with tookenTeamId -1 is switched on with oppositeTeamId.
                        if (rootplayermanager.gameplaymanager.m_CaoControl[i].tookenTeamId == -1)
                        {
                            // Networked play goes through TurnToTransparent with the gameplay
                            // manager; offline play calls Turn directly. The same split repeats in
                            // every branch below.
                            if (GamePlaySingleton.b_ConnectNetwork)
                            {
                                rootplayermanager.gameplaymanager.m_CaoControl[i].TurnToTransparent(true, oppositeTeamId, rootplayermanager.gameplaymanager);
                            }
                            else
                            {
                                rootplayermanager.gameplaymanager.m_CaoControl[i].Turn(true, oppositeTeamId);
                            }
                        }
                        else if (rootplayermanager.gameplaymanager.m_CaoControl[i].tookenTeamId != 2 &&
                            rootplayermanager.gameplaymanager.m_CaoControl[i].tookenTeamId != oppositeTeamId)
                        {
                            // Reached when tookenTeamId is neither -1, 2 nor oppositeTeamId; the
                            // entry is then switched on with 2. Example: m_posid 0 gives opposite
                            // 1, so an entry holding 0 is passed 2.
                            if (GamePlaySingleton.b_ConnectNetwork)
                            {
                                rootplayermanager.gameplaymanager.m_CaoControl[i].TurnToTransparent(true, 2, rootplayermanager.gameplaymanager);
                            }
                            else
                            {
                                rootplayermanager.gameplaymanager.m_CaoControl[i].Turn(true, 2);
                            }
                        }
                    }
                    else//dissappear
                    {
                        // Only entries this character switched on are switched off, and the flag
                        // is cleared first, so leaving triggers the off call once rather than
                        // every frame.
                        if (switchers_InBush[i])
                        {
                            switchers_InBush[i] = false;

                            // An entry holding oppositeTeamId is switched off with -1.
                            if (rootplayermanager.gameplaymanager.m_CaoControl[i].tookenTeamId == oppositeTeamId)
                            {
                                if (GamePlaySingleton.b_ConnectNetwork)
                                {
                                    rootplayermanager.gameplaymanager.m_CaoControl[i].TurnToTransparent(false, -1, rootplayermanager.gameplaymanager);
                                }
                                else
                                {
                                    rootplayermanager.gameplaymanager.m_CaoControl[i].Turn(false, -1);
                                }
                            }
                            else if (rootplayermanager.gameplaymanager.m_CaoControl[i].tookenTeamId == 2)
                            {
                                // An entry holding 2 is switched off with (oppositeTeamId + 1) %
                                // 2, which equals the character's own m_posid parity. Example:
                                // m_posid 0 gives opposite 1, so the entry gets 0.
                                if (GamePlaySingleton.b_ConnectNetwork)
                                {
                                    rootplayermanager.gameplaymanager.m_CaoControl[i].TurnToTransparent(false, (oppositeTeamId + 1) % 2, rootplayermanager.gameplaymanager);
                                }
                                else
                                {
                                    rootplayermanager.gameplaymanager.m_CaoControl[i].Turn(false, (oppositeTeamId + 1) % 2);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Checks the tookenTeamId of the entry found in the first pass as it reads after this
        // frame's switch calls. Cover survives only if that value is -1 or equals the opposite id.
        // Example: m_posid 0 keeps cover for 1 and loses it for 0 or 2.
        if (nCaoId != -1)
        {
            int belongsToTeam = rootplayermanager.gameplaymanager.m_CaoControl[nCaoId].tookenTeamId;

            if (belongsToTeam != -1 && belongsToTeam != (rootplayermanager.playerFightStatus.playerstatus.m_posid + 1) % 2)
            {
                b_USeeGra = false;
            }
        }

        
        // The skill flag grants cover regardless of position.
        rootplayermanager.b_IamUnderCovered = b_USeeGra || rootplayermanager.b_Skill_ForceInvisiable;
    }

    /// <summary>
    /// After delayTime, a character that is still covered gets b_HoldFire set and
    /// PlayerForceShowUp(false) on its status controller.
    /// </summary>
    IEnumerator waitForOneSecond()
    {
        yield return new WaitForSeconds(delayTime);

        if (rootplayermanager.b_IamUnderCovered)
        {
            rootplayermanager.b_HoldFire = true;

            if (rootplayermanager.basestatusctl)
            {
                rootplayermanager.basestatusctl.PlayerForceShowUp(false);
            }
        }
    }

    /// <summary>
    /// Same delayed check as waitForOneSecond but leaves b_HoldFire untouched.
    /// </summary>
    IEnumerator waitForOneSecond_ContinueUnderCover()
    {
        yield return new WaitForSeconds(delayTime);

        if (rootplayermanager.b_IamUnderCovered)
        {
            if (rootplayermanager.basestatusctl)
            {
                rootplayermanager.basestatusctl.PlayerForceShowUp(false);
            }
        }
    }

    /// <summary>
    /// The sections below are independent ifs, so a single collision can trigger several of them in
    /// this order.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        // Unlike OnTriggerEnter, a DEAD character does not pick up items through collisions.
        // DoDamageCheck receives this GameObject and must return true.
        if (collision.transform.GetComponent<ItemBase>() && collision.transform.GetComponent<ItemBase>().DoDamageCheck(gameObject)
            && rootplayermanager.characterstatus != FightingCharacterStatus.DEAD)
        {
            HitItemBase(collision.transform.GetComponent<ItemBase>());
        }

        // Human-controlled self player only. Touching an NPC costs 100 here, against 10 in
        // OnTriggerEnter, and touching a player with a different m_rootTag while covered forces a
        // reveal.
        if (rootplayermanager && rootplayermanager.playerType == PlayerType.SELF_PLAYER && !rootplayermanager.b_IamAI)
        {
            if (collision.transform.CompareTag("Player") && collision.transform.root.GetComponent<ROOTPlayerManager>())
            {
                ROOTPlayerManager oppoplayermanager = collision.transform.root.GetComponent<ROOTPlayerManager>();

                if (oppoplayermanager.playerType == PlayerType.NPC
                    && rootplayermanager.damagemanager)
                {
                    rootplayermanager.damagemanager.ApplyForceDamageWithoutOwnerID(100);
                }

                if (rootplayermanager.b_IamUnderCovered && rootplayermanager.playerFightStatus.playerstatus.m_rootTag != (oppoplayermanager.playerFightStatus.playerstatus.m_rootTag))
                {
                    rootplayermanager.basestatusctl.PlayerForceShowUp(true);
                }
            }
        }

        if (rootplayermanager)
        {
            // The else-if chain lets exactly one AI reaction run: a flag with m_belongFriend 0
            // starts healing, a child of m_MovingTarget advances the patrol, otherwise player
            // contact is handled.
            if (rootplayermanager.playerType == PlayerType.NPC || rootplayermanager.b_IamAI)
            {

                /**
                 * bot will keep moving between gates
                 * if touch the gate, switch to next gate. find next gate function: GoToNextPatrolNode();
                 */
                if (collision.transform.GetComponent<Career_FlagHandler>() && collision.transform.GetComponent<Career_FlagHandler>().m_belongFriend == 0)//Bot can see mine friend
                {/**into own home, fill own HP 
                    */
                    rootplayermanager.npcstatusctl.StandOnSpringTillFullHP();
                }
                else if (collision.transform.parent == rootplayermanager.m_MovingTarget)
                {/**Itr means flag, touch the gate
                    */
                    rootplayermanager.npctargethandler.GoToNextPatrolNode();
                }
                else if (collision.transform.CompareTag("Player") && collision.transform.root.GetComponent<ROOTPlayerManager>())
                {
                    ROOTPlayerManager oppo = collision.transform.root.GetComponent<ROOTPlayerManager>();

                    // A bot that can explode, touching a SELF_PLAYER whose root tag differs from
                    // its own, takes 10000 damage itself and deals whatwhatICan.ExploreDamage to
                    // that player.
                    if (oppo.transform.root.tag != rootplayermanager.transform.tag && rootplayermanager.npctargethandler.whatICan.b_IExplore && oppo.playerType == PlayerType.SELF_PLAYER)
                    { /**bot hits player, bot is suicided, hurt the oppo
                        */
                        rootplayermanager.damagemanager.ApplyForceDamageWithoutOwnerID(10000);
                        if (oppo.damagemanager)
                        {
                            oppo.damagemanager.ApplyForceDamageWithoutOwnerID(rootplayermanager.npctargethandler.whatICan.ExploreDamage);
                        }
                        if (collision.transform.GetComponent<Rigidbody>())
                        {
                            // Pushes the hit body with force 2000 from this transform's position,
                            // radius 2, upward modifier 3; skipped if the hit transform has no
                            // Rigidbody.
                            collision.transform.GetComponent<Rigidbody>().AddExplosionForce(2000.0f, transform.position, 2.0f, 3.0f);
                        }
                    }
                    else if (oppo.playerType == PlayerType.SELF_PLAYER && rootplayermanager.b_IamUnderCovered && rootplayermanager.playerFightStatus.playerstatus.m_rootTag != (oppo.playerFightStatus.playerstatus.m_rootTag))
                    {
                        rootplayermanager.basestatusctl.PlayerForceShowUp(true);
                    }
                }
            }
        }

        // Matched by exact object name; the kill is reported with -1, -1 as the two arguments.
        if (collision.transform.name=="All_DeadBox") {
            rootplayermanager.damagemanager.TransmitGetKilled_FromAllKindOfApplyDamage(-1, -1);
        }

        //Lave, attack character
        if (collision.transform.GetComponent<ScenePropDamage>()) {
            // Assumes a BulletBaseManager sits on the same transform as ScenePropDamage.
            BulletBaseManager bbm = collision.transform.GetComponent<BulletBaseManager> ();
            if (transform.root.GetComponentInChildren<CharacterDamageController> ()) {
                // Damage goes to the first CharacterDamageController anywhere under the root, and
                // the (int) cast drops any fraction, so 12.7 becomes 12.
                transform.root.GetComponentInChildren<CharacterDamageController> ().ApplyDamage_ByOilBucket ((int)bbm.damageBase.Damage, bbm.Owner, bbm.damageType);
            }
        }
    }

    /// <summary>
    /// Mirrors OnCollisionEnter with these differences: no DEAD check on items, 10 contact damage,
    /// a shield branch for bots, a DEAD check on bot self-destruct, and the finish line.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.transform.GetComponent<ItemBase>() && other.transform.GetComponent<ItemBase>().DoDamageCheck(gameObject))
        {
            HitItemBase(other.transform.GetComponent<ItemBase>());
        }
        if (rootplayermanager && rootplayermanager.playerType == PlayerType.SELF_PLAYER && !rootplayermanager.b_IamAI)
        {
            if (other.transform.CompareTag("Player") && other.transform.root.GetComponent<ROOTPlayerManager>())
            {
                ROOTPlayerManager oppoplayermanager = other.transform.root.GetComponent<ROOTPlayerManager>();

                if (oppoplayermanager.playerType == PlayerType.NPC
                    && rootplayermanager.damagemanager)
                {
                    rootplayermanager.damagemanager.ApplyForceDamageWithoutOwnerID(10);
                }

                if (rootplayermanager.b_IamUnderCovered && rootplayermanager.playerFightStatus.playerstatus.m_rootTag != (oppoplayermanager.playerFightStatus.playerstatus.m_rootTag))
                {
                    rootplayermanager.basestatusctl.PlayerForceShowUp(true);
                }
            }
        }



        //This is for how AI knows how to deal with the outside collisions only for AI.
        if (rootplayermanager)
        {
            if (rootplayermanager.playerType == PlayerType.NPC || rootplayermanager.b_IamAI)
            {


                /**
                 * bot will keep moving between gates
                 * if touch the gate, switch to next gate. find next gate function: GoToNextPatrolNode();
                 */
                if (other.transform.GetComponent<Career_FlagHandler>() && other.transform.GetComponent<Career_FlagHandler>().m_belongFriend == 0)//Bot can see mine friend
                {/**into own home, fill own HP 
                    */
                    rootplayermanager.npcstatusctl.StandOnSpringTillFullHP();
                }
                else if (other.transform.parent == rootplayermanager.m_MovingTarget)
                {/**Itr means flag, touch the gate
                    */
                    rootplayermanager.npctargethandler.GoToNextPatrolNode();
                }
                else if (other.transform.CompareTag ("shield")) {
                        // A living bot that can explode, hitting a shield whose root is not tagged
                        // "Enemy", takes 10000 damage itself, pushes the shield and then deals
                        // ExploreDamage to the shield's DamageManager.
                        if (other.transform.root.tag != "Enemy" && rootplayermanager.npctargethandler.whatICan.b_IExplore && rootplayermanager.characterstatus != FightingCharacterStatus.DEAD) { 
                        /**bot hits a shield, bot is suicided, hurt the shield
                            */
                        rootplayermanager.damagemanager.ApplyForceDamageWithoutOwnerID (10000);

                        if (other.transform.GetComponent<Rigidbody> ()) {
                            other.transform.GetComponent<Rigidbody> ().AddExplosionForce (2000.0f, transform.position, 2.0f, 3.0f);
                        }

                        //give damge----
                        other.transform.GetComponent<DamageManager>().ApplyDamage(rootplayermanager.npctargethandler.whatICan.ExploreDamage,null);
                        }
                }
                else if (other.transform.CompareTag("Player") && other.transform.root.GetComponent<ROOTPlayerManager>())
                {
                    ROOTPlayerManager oppo = other.transform.root.GetComponent<ROOTPlayerManager>();

                    if (oppo.transform.root.tag != rootplayermanager.transform.tag && rootplayermanager.npctargethandler.whatICan.b_IExplore && oppo.playerType == PlayerType.SELF_PLAYER && rootplayermanager.characterstatus != FightingCharacterStatus.DEAD)
                    { /**bot hits player, bot is suicided, hurt the oppo
                        */
                        rootplayermanager.damagemanager.ApplyForceDamageWithoutOwnerID(10000);
                        if (oppo.damagemanager)
                        {
                            oppo.damagemanager.ApplyForceDamageWithoutOwnerID(rootplayermanager.npctargethandler.whatICan.ExploreDamage);
                        }
                        if (other.transform.GetComponent<Rigidbody>())
                        {
                            other.transform.GetComponent<Rigidbody>().AddExplosionForce(2000.0f, transform.position, 2.0f, 3.0f);
                        }
                    }
                    else if (oppo.playerType == PlayerType.SELF_PLAYER && rootplayermanager.b_IamUnderCovered && rootplayermanager.playerFightStatus.playerstatus.m_rootTag != (oppo.playerFightStatus.playerstatus.m_rootTag))
                    {
                        rootplayermanager.basestatusctl.PlayerForceShowUp(true);
                    }
                }
            }
        }

        // Ends the game only offline, only for the main player's own root, and only for an object
        // named exactly "FinishLine(Clone)".
        if (other.name == "FinishLine(Clone)" && GamePlaySingleton.mainplayerroot.transform == transform.root && !GamePlaySingleton.b_ConnectNetwork)
        {
            PUNSingleton.multipleGameStatus = FightingGameStatus.Finished;
        }

        if (other.name=="All_DeadBox") {
            rootplayermanager.damagemanager.TransmitGetKilled_FromAllKindOfApplyDamage(-1,-1);
        }

        //Lave, attack character
        if (other.GetComponent<ScenePropDamage>()) {
            BulletBaseManager bbm = other.GetComponent<BulletBaseManager> ();
            if (transform.root.GetComponentInChildren<CharacterDamageController> ()) {
                transform.root.GetComponentInChildren<CharacterDamageController> ().ApplyDamage_ByOilBucket ((int)bbm.damageBase.Damage, bbm.Owner, bbm.damageType);
            }
        }
    }

   

    /// <summary>
    /// Networked games send the item id through TransmitHitOnItemProps; offline games apply it
    /// directly with ItemHittedLocally(id, true).
    /// </summary>
    private void HitItemBase(ItemBase itembase)
    {
        if (GamePlaySingleton.b_ConnectNetwork)
        {
            if (rootplayermanager)
            {
                rootplayermanager.TransmitHitOnItemProps(itembase.id);
            }
        }
        else
        {
            if (rootplayermanager)
            {
                rootplayermanager.ItemHittedLocally(itembase.id, true);
            }
        }
    }
}
