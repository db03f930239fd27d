/*
 * Data records set up in the inspector. Base describes a hero or weapon with text, sprites, a
 * prefab, skill components and melee launchers. Chest describes a chest type by rarity, cup range
 * and two Loot arrays. CardBase describes card drops by VIP level, fragment range and weighted
 * drop choices. None has methods, so any rolling or selection happens in code that reads these
 * fields.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using MadLevelManager;

[System.Serializable]
public class Base
{
    public string FormalName;

    [SerializeField] [Header("英雄描述，或者是武器描述（目前没有描述）")]
    public string Description;

    [SerializeField] [Header("英雄技能描述，或者是武器优势")]
    public string SkillDescription;

    [SerializeField] [Header("英雄大技能描述，或者是武器劣势")]
    public string BigSkillDescription;

    [SerializeField] [Header("技能类型，主动或者被动技能")]
    public string SkillTitle;

    public Sprite Icon;
    public Sprite SkillIcon;
    public Sprite BigSkillIcon;
    public Sprite FullBodyIcon;
    public Sprite Avatar;
    public GameObject prefab;
    public SkillAttribute SkillPrefab;
    public SkillAttribute BigSkillPrefab;
    public WeaponLauncher MeleeWeapon;
    public BaseWeaponLauncher baseMeleeWeapon;
}

[System.Serializable]
public class Chest
{
    [SerializeField] [Header("------------------显示用的名称，无功能")]
    public string _chestName;

    /// <summary>
    /// Still serialized, but hidden from the inspector, so it cannot be edited there by hand.
    /// </summary>
    [HideInInspector] 
    public int _chestIndex;

    [SerializeField] [Header("------------------宝箱稀有度:    小蛋蛋，大蛋蛋，巨型蛋，神奇蛋，超级神秘蛋")]
    public ChestRarity _chestRarity;

    [SerializeField] [Header("------------------玩家杯范围：  min <= 玩家杯数 < max")]
    public LevelRange _CupRange;

    [SerializeField] [Header("------------------绝对掉落： 填多少，掉多少")]
    public Loot[] _AbsoLoot;

    [SerializeField] [Header("------------------可能掉落： 根据loot概率随机掉落，可能全掉，也可能什么都不掉")]
    public Loot[] _PossibLoot;
}

[System.Serializable]
public class Loot
{
    public ChestPrefab prefab;
    /// <summary>
    /// The weight or chance for this prefab; nothing here limits its range.
    /// </summary>
    public float loot;
}
[System.Serializable]
public class FloatRange
{
    /// <summary>
    /// Both bounds default to 0, so an unset range covers only zero.
    /// </summary>
    public float min = 0f;
    public float max = 0f;
}

[System.Serializable]
public class CardBase
{
    [SerializeField] [Header("------------------VIP等级： Regular则写0")]
    public int VIPLevel;

    [SerializeField] [Header("------------------掉落碎片的个数范围")]
    public LevelRange dropFragmentNumRange;

    [SerializeField] [Header("------------------从下面选择卡牌个数以及相对概率")]
    public int[] selectNumberLoot;
    
    [SerializeField] [Header("------------------改成随机抽取selectNumber个，作为掉落的卡片")]
    public Drops[] drops;
}
