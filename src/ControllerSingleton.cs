/*
 * Holds input and camera settings as static fields shared across the game, with Save/Load pairs
 * that copy some of them to and from PlayerPrefs under fixed keys. GetMustInfo loads the UI
 * control index, the joystick setting and the attack method, while auto target selection is loaded
 * through LoadAutoSelectTarget.
 */
using UnityEngine;

public class ControllerSingleton
{
    public static bool b_CameraAutoFollow;

    //手动开火未攻击
    public static bool b_ManuAtkCanNotFire = false;

    public static bool b_ManuAtkInZone = true;

    public static bool b_AttackMethod_ManuFire;
    public static int currentUIControlIndex = 1;
    public static int currentUIJoysticsOpen = 1;

    //手动按下攻击键 防止滑动时攻击键变化 响应连续攻击逻辑
    public static bool b_ActivePressing = false;

    public static Vector3 rollDirection;
    public static Vector3 inputDirection;
    public static Vector3 manuFireDirection;

    //自动切换武器
    public static bool autoSwitchWeapon = false;

    //自动锁定目标
    public static bool autoSelectTarget = true;

    public static void SaveAttackMethod()
    {
        PlayerPrefs.SetInt("AttackMethod", b_AttackMethod_ManuFire ? 1 : 0);

    }

    public static void LoadAttackMethod()
    {
        // With no saved value the default is 1, so manual fire is on until the player saves
        // otherwise.
        b_AttackMethod_ManuFire = (PlayerPrefs.GetInt("AttackMethod", 1) == 1 ? true : false);
    }

    public static void SaveCurrentUIControlIndex()
    {
        PlayerPrefs.SetInt("currentUIControlIndex", currentUIControlIndex);
    }

    public static void LoadCurrentUIControlIndex()
    {
        // The field's current value serves as the default, so it stays 1 when nothing has been
        // saved.
        currentUIControlIndex = PlayerPrefs.GetInt("currentUIControlIndex", currentUIControlIndex);
    }

    public static void SavecurrentUIJoysticsOpen()
    {
        PlayerPrefs.SetInt("currentUIJoysticsOpen", currentUIJoysticsOpen);
    }

    public static void LoadcurrentUIJoysticsOpen()
    {
        currentUIJoysticsOpen = PlayerPrefs.GetInt("currentUIJoysticsOpen", currentUIJoysticsOpen);
    }

    public static void SaveAutoSelectTarget()
    {
        // Stored as the text True or False, which bool.Parse in LoadAutoSelectTarget reads back.
        PlayerPrefs.SetString("autoSelectTarget",autoSelectTarget.ToString());
    }

    public static void LoadAutoSelectTarget()
    {
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("autoSelectTarget"))) {
            autoSelectTarget = bool.Parse("True");
        }
        // A missing key yields the default True, so auto targeting starts enabled.
        autoSelectTarget = bool.Parse(PlayerPrefs.GetString("autoSelectTarget","True"));
    }

    public static void GetMustInfo() {
        LoadCurrentUIControlIndex();
        LoadcurrentUIJoysticsOpen();
        LoadAttackMethod();
    }
}
