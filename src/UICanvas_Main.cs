/*
 * Each frame, it shows the boss canvas instead of the game canvas while the match is unfinished
 * and the local player root or the base root is really dead. It hides the boss canvas once the
 * match is finished, and otherwise keeps the death label in step with the death count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICanvas_Main : MonoBehaviour
{
  	public Canvas canvas_game;
	public GameObject canvas_boss;
	public GameObject canvas_cin;
	public GameObject canvas_JS;
	public Text txt_heroDeath;
	/// <summary>
	/// Starts at -1 so the first count read is written, unless it is itself -1.
	/// </summary>
	int deathNum = -1;

	void Start () {
		canvas_cin.gameObject.SetActive (true);
	}
			
	void  Update (){
		if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished && canvas_boss.activeSelf) {
			SwitchBossCanvas (false);
		} else if (PUNSingleton.multipleGameStatus != FightingGameStatus.Finished && GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.b_IamReallyDead) {
			SwitchBossCanvas (true);
		} else if (PUNSingleton.multipleGameStatus != FightingGameStatus.Finished && GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.b_IamReallyDead) {
			SwitchBossCanvas (true);
		}else if(GamePlaySingleton.mainplayerroot){
			if (deathNum != (int)GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.Obm_Deaths) {
				deathNum = (int)GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.Obm_Deaths;
				txt_heroDeath.text = StrUtil.GetText (FileType.Common, "死亡") + deathNum.ToString ();
			}
		}else if(GamePlaySingleton.m_baseRootManager){
			if (deathNum != (int)GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.Obm_Deaths) {
				deathNum = (int)GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.Obm_Deaths;
				txt_heroDeath.text = StrUtil.GetText (FileType.Common, "死亡") + deathNum.ToString ();
			}
		}
   	}

	public void SwitchBossCanvas(bool on){
		// Leaves the game canvas enabled as the opposite of on; for example, on=true turns an
		// enabled canvas off.
		if (this.canvas_game.enabled == on) {
			this.canvas_game.enabled = !on;
		}
		if (this.canvas_boss.activeSelf != on) {
			this.canvas_boss.SetActive (on);
		}
	}
}
