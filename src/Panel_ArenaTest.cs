/*
 * Debug panel that shows and edits the state of four arena modes (1v2, 2v2, 1v1, Boss). Start
 * copies each mode's open status and hours from the game singletons into input fields. Each
 * confirm button writes one mode's fields back and then calls GameTimeSingleton.RefreshArenaTime.
 * All four modes read and write the single GameTimeSingleton.sharedStartTime, so the open-hour
 * field confirmed last sets the start for every mode. The other modes' open-hour fields keep
 * showing the old value, because Start is the only place that fills them.
 */
using UnityEngine;
using Beebyte.Obfuscator;
using UnityEngine.UI;

/* 武道會測試面板*/
public class Panel_ArenaTest : MonoBehaviour
{
	#region 欄位
	/// <summary>
	/// Each mode has three fields, holding its current open status, opening hour and closing hour
	/// as integer text.
	/// </summary>
	public InputField input_1v2_CrrtStatus;
	public InputField input_1v2_OpenTime_H;
	public InputField input_1v2_CloseTime_H;

	public InputField input_2v2_CrrtStatus;
	public InputField input_2v2_OpenTime_H;
	public InputField input_2v2_CloseTime_H;

	public InputField input_1v1_CrrtStatus;
	public InputField input_1v1_OpenTime_H;
	public InputField input_1v1_CloseTime_H;

	public InputField input_Boss_CrrtStatus;
	public InputField input_Boss_OpenTime_H;
	public InputField input_Boss_CloseTime_H;
	#endregion

	#region Unity method
	void Start() 
	{
		#region 立即
		// When a mode has no ranking data yet, its status field keeps whatever text it already
		// had, while the hour fields are always filled.
		if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null) {
			input_1v2_CrrtStatus.text = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open.ToString();
		}
		input_1v2_OpenTime_H.text 	= GameTimeSingleton.sharedStartTime.ToString();
		input_1v2_CloseTime_H.text 	= GameTimeSingleton.fakeTime_CloseTime_1v2.ToString();

		if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null) {
			input_2v2_CrrtStatus.text = PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open.ToString();
		}
		input_2v2_OpenTime_H.text 	= GameTimeSingleton.sharedStartTime.ToString();
		input_2v2_CloseTime_H.text 	= GameTimeSingleton.fakeTime_CloseTime_2v2.ToString();

		if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking != null) {
			input_1v1_CrrtStatus.text = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open.ToString();
		}
		input_1v1_OpenTime_H.text 	= GameTimeSingleton.sharedStartTime.ToString();
		input_1v1_CloseTime_H.text 	= GameTimeSingleton.fakeTime_CloseTime_1v1.ToString();

		if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null) {
			input_Boss_CrrtStatus.text = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open.ToString();
		}
		input_Boss_OpenTime_H.text 	= GameTimeSingleton.sharedStartTime.ToString();
		input_Boss_CloseTime_H.text = GameTimeSingleton.fakeTime_CloseTime_Boss.ToString();
		#endregion
	}
	#endregion

	[SkipRename]
	public void BttnClick_Confirm1v2()
	{
		// The ranking object is created on demand, so a status can be stored even before any
		// ranking data exists.
		if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking == null) {
			PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking = new ServeData_AntiJJCRankingBase();
		}
		// An empty status field leaves the current open value unchanged.
		if (!string.IsNullOrEmpty(input_1v2_CrrtStatus.text)) {
			PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open = int.Parse(input_1v2_CrrtStatus.text);
		}
		// int.Parse throws on empty or non-numeric text; the status set above then stays applied
		// and RefreshArenaTime is not called. This value overwrites the start hour shared by all
		// four modes.
		GameTimeSingleton.sharedStartTime = int.Parse(input_1v2_OpenTime_H.text);
		GameTimeSingleton.fakeTime_CloseTime_1v2 = int.Parse(input_1v2_CloseTime_H.text);
		// Called after both hours are stored, so any read of them during the refresh gets the new
		// values.
		GameTimeSingleton.RefreshArenaTime();
	}

	[SkipRename]
	public void BttnClick_Confirm2v2()
	{
		if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking == null) {
			PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking = new ServeData_AntiJJCRankingBase();
		}
		if (!string.IsNullOrEmpty(input_2v2_CrrtStatus.text)) {
			PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open = int.Parse(input_2v2_CrrtStatus.text);
		}
		GameTimeSingleton.sharedStartTime = int.Parse(input_2v2_OpenTime_H.text);
		GameTimeSingleton.fakeTime_CloseTime_2v2 = int.Parse(input_2v2_CloseTime_H.text);
		GameTimeSingleton.RefreshArenaTime();
	}

	[SkipRename]
	public void BttnClick_Confirm1v1()
	{
		if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking == null) {
			PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking = new ServeData_AntiJJCRankingBase();
		}
		if (!string.IsNullOrEmpty(input_1v1_CrrtStatus.text)) {
			PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open = int.Parse(input_1v1_CrrtStatus.text);
		}
		GameTimeSingleton.sharedStartTime = int.Parse(input_1v1_OpenTime_H.text);
		GameTimeSingleton.fakeTime_CloseTime_1v1 = int.Parse(input_1v1_CloseTime_H.text);
		GameTimeSingleton.RefreshArenaTime();
	}

	[SkipRename]
	public void BttnClick_ConfirmBoss()
	{
		if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null) {
			PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking = new ServeData_AntiJJCRankingBase();
		}
		if (!string.IsNullOrEmpty(input_Boss_CrrtStatus.text)) {
			PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open = int.Parse(input_Boss_CrrtStatus.text);
		}
		// As in the other confirms, this also changes the start hour used by 1v2, 2v2 and 1v1.
		GameTimeSingleton.sharedStartTime = int.Parse(input_Boss_OpenTime_H.text);
		GameTimeSingleton.fakeTime_CloseTime_Boss = int.Parse(input_Boss_CloseTime_H.text);
		GameTimeSingleton.RefreshArenaTime();
	}
}
