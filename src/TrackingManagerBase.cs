/*
 * Declares the full set of tracking hooks a game component can receive: account and server setup,
 * charge requests and their success, diamond rewards, mission start, finish and failure, item
 * purchase and use, and a long run of named custom events. Every method here is virtual with an
 * empty body, so a plain TrackingManagerBase accepts each call and does nothing. Real behaviour
 * only exists in a subclass that overrides the hooks it needs. Callers locate the component at run
 * time, as Trigger_SendTrackingData does with FindObjectOfType, and then call the hook that
 * matches the moment in play.
 */
using Beebyte.Obfuscator;
using UnityEngine;

/// <summary>
/// As a MonoBehaviour it must sit on an active scene object for FindObjectOfType to find it. A
/// subclass that overrides only a few methods leaves every other call a silent no-op.
/// </summary>
public class TrackingManagerBase : MonoBehaviour
{
    [SkipRename]
    public virtual void Initial() { }
    [SkipRename]
    public virtual void SetAccount() { }
    [SkipRename]
    public virtual void SetAccountInfo() { }
    [SkipRename]
    public virtual void SetLevel() { }
    [SkipRename]
    public virtual void SetGameServer() { }
    [SkipRename]
    public virtual void OnChargeRequest(string orderid, string productid, double fee, string currencyType, double getnum, string paymentType) { }
    [SkipRename]
    public virtual void OnChargeSuccess(string orderid) { }
    [SkipRename]
    public virtual void OnRewardDiamond(double getnum, string reason) { }
    [SkipRename]
    public virtual void OnMissionBegin(string missionid) { }
    [SkipRename]
    public virtual void OnMissionComplete(string missionid) { }
    [SkipRename]
    public virtual void OnMissionFailed(string missionid, string reason) { }
    [SkipRename]
    public virtual void OnPurchaseItem(string productid, int getnum, double cost) { }
    [SkipRename]
    public virtual void OnUseItem() { }
    [SkipRename]
    public virtual void CustomEvent_NewPlayerGuide() { }
    [SkipRename]
    public virtual void CustomEvent_Claim() { }
    [SkipRename]
    public virtual void CustomEvent_NewPlayer_Register() { }
    [SkipRename]
    public virtual void CustomEvent_NewPlayer_IntoNewPlayerLevel() { }
    [SkipRename]
    public virtual void CustomEvent_StartApp() { }
    [SkipRename]
    public virtual void CustomEvent_IntoSDK() { }
    [SkipRename]
    public virtual void CustomEvent_FinishSDK() { }
    [SkipRename]
    public virtual void CustomEvent_FinishGameServeLogin() { }
    [SkipRename]
    public virtual void CustomEvent_FinishDownloadGameData() { }
    [SkipRename]
    public virtual void CustomEvent_IntoGame() { }
    [SkipRename]
    public virtual void CustomEvent_IntoGuideLevel() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_Start() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_StepMove_1() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_StepMove_2() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_StepMove_3() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_StepShoot_1() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_StepShoot_2() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_StepShoot_3() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_StepShoot_4() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_StepShoot_5() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_DeploySkill_1() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_DeploySkill_2() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_DeploySkill_3() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_DeploySkill_4() { }
    [SkipRename]
    public virtual void CustomEvent_GuideLevel_StepFinishGO() { }
    [SkipRename]
    public virtual void CustomEvent_AITrainingStart() { }
    [SkipRename]
    public virtual void CustomEvent_AITrainingFinish() { }
    [SkipRename]
    public virtual void CustomEvent_UpdateHero(string step) { }
    [SkipRename]
    public virtual void CustomEvent_IntoGamePlay(string gameplayname) { }
    [SkipRename]
    public virtual void CustomEvent_LeaveGamePlay(string gameplayname) { }
    [SkipRename]
    public virtual void CustomEvent_FinishGamePlay(string gameplayname) { }
    [SkipRename]
    public virtual void CustomEvent_IntoCup() { }
    [SkipRename]
    public virtual void CustomEvent_LeaveCup() { }
    [SkipRename]
    public virtual void CustomEvent_FinishCup() { }
    [SkipRename]
    public virtual void CustomEvent_DailyCup(string cuptiername, int battlewin, bool win, int? num = null) { }
    [SkipRename]
    public virtual void CustomEvent_DailyBoss(bool win, int? num = null) { }
    [SkipRename]
    public virtual void CustomEvent_DailyLandlord(bool win, int? num = null) { }
    [SkipRename]
    public virtual void CustomEvent_DailyPennon(bool win, int? num = null) { }
    [SkipRename]
    public virtual void CustomEvent_DailyTug(bool win, int? num = null) { }
    [SkipRename]
    public virtual void CustomEvent_DailyCareer(int careerid, bool win) { }
    [SkipRename]
    public virtual void CustomEvent_DailyPurchaseEgg_1() { }
    [SkipRename]
    public virtual void CustomEvent_DailyPurchaseEgg_2() { }
    [SkipRename]
    public virtual void CustomEvent_DailyPurchaseEgg_3() { }
    [SkipRename]
    public virtual void CustomEvent_DailyActiveEgg() { }
    [SkipRename]
    public virtual void CustomEvent_DailyTiggerMachine(int num) { }
    [SkipRename]
    public virtual void CustomEvent_DailyDiscoundShop(string productid) { }
    [SkipRename]
    public virtual void CustomEvent_DailyDiscoundShopRandomEgg(string productid, string productnum) { }
    [SkipRename]
    public virtual void CustomEvent_DailyCostDiamond(string reason, int num) { }
    [SkipRename]
    public virtual void CustomEvent_DailyCostCoin(string reason, int num) { }
    [SkipRename]
    public virtual void CustomEvent_RentHero(string heroid) { }
    [SkipRename]
    public virtual void CustomEvent_RentWeapon(string weaponid) { }
    [SkipRename]
    public virtual void CustomEvent_DailyGetDiamond(string reason, int num) { }
    [SkipRename]
    public virtual void CustomEvent_DailyGetCoin(string reason, int num) { }
    [SkipRename]
    public virtual void CustomEvent_SkinNum(string name) { }
    [SkipRename]
    public virtual void CustomEvent_HeroNum(string name) { }
    [SkipRename]
    public virtual void CustomEvent_WeaponNum(string name) { }
    [SkipRename]
    public virtual void CustomEvent_DiamondNum(int num) { }
    [SkipRename]
    public virtual void CustomEvent_BattleWinNum(string cuptiername, int num) { }
    [SkipRename]
    public virtual void CustomEvent_AskForPlayAd() { }
    [SkipRename]
    public virtual void CustomEvent_SDKPlayAd() { }
    [SkipRename]
    public virtual void CustomEvent_SDKPlayAdComplete() { }
    [SkipRename]
    public virtual void CustomEvent_SDKPlayAdFailed() { }
    #region AntiFackPlayers
    /// <summary>
    /// These cover steps of the login and first-level flow, plus a StartTimer and QuitTimer pair.
    /// The base class does not check that a Finish or Quit follows its Start, so any pairing is up
    /// to the override.
    /// </summary>
    [SkipRename]
    public virtual void CustomEvent_AntiFakePlayer_LoginClick() { }
    [SkipRename]
    public virtual void CustomEvent_AntiFakePlayer_FinishLoginClick() { }
    [SkipRename]
    public virtual void CustomEvent_AntiFakePlayer_NewplayerLevelStart() { }
    [SkipRename]
    public virtual void CustomEvent_AntiFakePlayer_NewplayerLevelFinish() { }
    [SkipRename]
    public virtual void CustomEvent_AntiFakePlayer_FirstAILevelStart() { }
    [SkipRename]
    public virtual void CustomEvent_AntiFakePlayer_FirstAILevelFinish() { }
    [SkipRename]
    public virtual void CustomEvent_AntiFakePlayer_UpgradeHeroTipsClick() { }
    [SkipRename]
    public virtual void CustomEvent_AntiFakePlayer_UpgradeHeroUpgradeClick() { }
    [SkipRename]
    public virtual void CustomEvent_AntiFakePlayer_StartTimer() { }
    [SkipRename]
    public virtual void CustomEvent_AntiFakePlayer_QuitTimer() { }
    #endregion
}
