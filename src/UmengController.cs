/*
 * Holds analytics settings edited in the Inspector and exposes payment, item, level, sign-in and
 * custom-event calls. The payment, item, level and sign-in calls share one guard: if Start has not
 * yet marked the controller initialized, the call only does that and returns; otherwise it returns
 * straight away. The custom-event methods build an event id and a string dictionary from the
 * current battle, hero, weapon, guide and control state held in PUNSingleton and other singletons.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;

public class UmengController : MonoBehaviour
{
    [SerializeField]
    [Header("------------------正式打包，要false！！")]
    public bool EnableLog;
    public bool EnableEncryptLog;
    public string umengAppKey_IOS;
    public string umengAppKey_Android;
    public uMengChannel achannel;
    public enum uMengChannel { InnerTest, TapTap, YouPinWei, KuAn }
    [HideInInspector]
    public int m_paysource;
    /// <summary>
    /// Set by Initial, which Start calls. A public call that runs before Start calls Initial
    /// itself, so that earliest call is used up by setup.
    /// </summary>
    private bool b_initialized = false;

    private void Start()
    {
        if (!b_initialized)
        {
            Initial();
        }
    }

    private void Initial()
    {
        b_initialized = true;
    }

    /// <summary>
    /// Example: Pay(6, 60, 1) made before Start only sets b_initialized and returns. The same call
    /// afterwards returns with no further effect.
    /// </summary>
    public void Pay(float money, int diamond, int source)
    {
        if (!b_initialized)
        {
            Initial();
            return;
        }

        return;
    }

    public void Pay(double cash, int source, string item, int amount, double price)
    {
        if (!b_initialized)
        {
            Initial();
            return;
        }

        return;
    }

    public void Buy(string item, int number, float price)
    {
        if (!b_initialized)
        {
            Initial();
            return;
        }

        return;
    }

    public void Use(string item, int amount, float price)
    {
        if (!b_initialized)
        {
            Initial();
            return;
        }

        return;
    }

    public void StartLevel(string levelname)
    {
        if (!b_initialized)
        {
            Initial();
            return;
        }

        return;
    }

    public void FinishLevel(string levelname)
    {
        if (!b_initialized)
        {
            Initial();
            return;
        }

        return;
    }

    public void FailedLevel(string levelname)
    {
        if (!b_initialized)
        {
            Initial();
            return;
        }

        return;
    }
    public void PlayerSignIn(string uid, string thirdpartuid = "")
    {
        if (!b_initialized)
        {
            Initial();
            return;
        }

        return;
    }
    public void PlayerSignOff()
    {
        if (!b_initialized)
        {
            Initial();
            return;
        }

        return;
    }
    public void SetUserLevel(int level)
    {
    }
    public void SetUserCupTier(int cuptier)
    {
    }

    #region CustomEvents_All Inclusive
    public void CustomEvent_Arena(bool win)
    {
        string tEventID = string.Empty;
        string tKey = string.Empty;
        Dictionary<string, string> tDic = new Dictionary<string, string>();
        tDic[tKey] = (win) ? "win" : "lose";
    }
    /// <summary>
    /// 就一个打点，描述这个记录夺胜利还是失败
    /// </summary>
    /// <param name="win"></param>
    public void CustomEvent_BattleResult(bool win)
    {
        // Example: a win in Friend_3v3 gives the id NT_Friend_3v3_win, and a loss gives
        // NT_Friend_3v3_lose.
        string tEventID = "NT_" + PUNSingleton.selectedGamePlay.battlenameType.ToString() + ((win) ? "_win" : "_lose");
        Dictionary<string, string> tDic = new Dictionary<string, string>();
        tDic["hr"] = PUNSingleton.ObtakingHero.ToString();
        // Weapon slots 0 to 2 are read, so takingWeaponList must hold at least three entries or
        // the indexing throws.
        tDic["w1"] = PUNSingleton.takingWeaponList[0].ObIndex.ToString();
        tDic["w2"] = PUNSingleton.takingWeaponList[1].ObIndex.ToString();
        tDic["w3"] = PUNSingleton.takingWeaponList[2].ObIndex.ToString();
    }
    public void CustomEvent_HeroUse(bool win)
    {
        // The hero goes into the id, as NT_H_ followed by ObtakingHero's text, while the battle
        // type and the result go into the dictionary.
        string tEventID = "NT_H_" + PUNSingleton.ObtakingHero.ToString();
        Dictionary<string, string> tDic = new Dictionary<string, string>();
        tDic["bt"] = PUNSingleton.selectedGamePlay.battlenameType.ToString();
        tDic["rs"] = (win) ? "win" : "lose";
    }
    public void CustomEvent_NewPlayerGuide()
    {
        string tEventID = "newPlayerGuide";
        Dictionary<string, string> tDic = new Dictionary<string, string>();
        tDic["step"] = PlayerGuideSingleton.playerGuideStep.ToString();

        // The same step text is passed on, so both ids come from
        // PlayerGuideSingleton.playerGuideStep.
        CustomEvent_NewPlayerGuideStep(PlayerGuideSingleton.playerGuideStep.ToString());
    }
    public void CustomEvent_NewPlayerGuideStep(string step)
    {
        // A step whose text is 3 gives the id NP_3.
        string tEventID = "NP_" + step;
    }
    public void CustomEvent_SignUp(string day)
    {
        string tEventID = "Sign_" + day;
    }
    public void CustomEvent_ControlMethod()
    {
        string tEventID = "ControlMethod";
        Dictionary<string, string> tDic = new Dictionary<string, string>();
        // Records Manu when ControllerSingleton has manual firing set, and Auto otherwise.
        tDic["control"] = ControllerSingleton.b_AttackMethod_ManuFire ? "Manu" : "Auto";
    }
    public void CustomEvent_RegisterArena(string type)
    {
        string tEventID = "RegisterArena";
        Dictionary<string, string> tDic = new Dictionary<string, string>();
        tDic["type"] = type;
    }
    #endregion
}
