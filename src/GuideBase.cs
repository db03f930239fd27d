/*
 * A serializable record the Unity Inspector fills in and lists of which other code reads: where a
 * target sits, how the hand points, optional text and its placement, and two flags that call for
 * special handling.
 */
using UnityEngine;

[System.Serializable]
public class GuideBase
{
    [SerializeField]
    [Header("---------------------------- 如果没有，写按钮的层级路径")]
    public string hierarchyPath;
    [SerializeField]
    [Header("---------------------------- 小手是否反过来")]
    public bool b_reverseHand;
    [SerializeField]
    [Header("---------------------------- 如果有，添加文字描述")]
    public string description;
    /// <summary>
    /// No header is drawn above this field or descriptionPos, and this class only stores them, so
    /// their meaning depends on the code reading a GuideBase.
    /// </summary>
    public bool b_forcePosition;
    public Vector3 descriptionPos;
    [SerializeField]
    [Header("---------------------------- 是否是选择武器，如果是，脚本是要做特殊处理的")]
    public bool b_selectWeapon;
    [SerializeField]
    [Header("---------------------------- 是否自动检测可升级的按钮，如果是，脚本是要做特殊处理的")]
    public bool b_addTmpId;
}
