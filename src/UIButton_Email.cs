/*
 * Drives the mail button. Each frame its tip mirrors PlayerGuideSingleton.b_NewMessageOnButton,
 * and on start it opens private-message popups for system mail that qualifies. While the
 * new-player guide is enabled and not finished, it only sets a flag asking for the check to be
 * repeated after the guide ends.
 */
using UnityEngine;

public class UIButton_Email : MonoBehaviour {

	public GameObject tips;

	public GameObject panel_privateMessage;
	public GameObject panel_emailPanel;

	// Use this for initialization
	void Start () {


		CheckPopNextMsg ();


		tips.SetActive (false);
	}
	
	
	void Update () {
		if(PlayerGuideSingleton.b_NewMessageOnButton != tips.activeSelf)
		{
			tips.SetActive(PlayerGuideSingleton.b_NewMessageOnButton);
		}
	}
	
	
	public void CheckPopNextMsg()
	{
		if(GamePlaySingleton.enableNewPlayerGuide == true && PlayerGuideSingleton.playerGuideStep != NewPlayerGuide.Guide5_Finished){
			SystemMessageSingleton.b_checkMsgAfterFinishGuide = true;
			return;
		}
		
		if (ActiveEventSingleton.SystemEmailList != null) {
			for (int i = 0; i < ActiveEventSingleton.SystemEmailList.Count; i++) {
				for (int j = 0; j < ActiveEventSingleton.SystemEmailList [i].activities.Count; j++) {
					for (int k = 0; k < ActiveEventSingleton.SystemEmailList [i].activities [j].activeEvents.Count; k++) {
						// An event is skipped only when its activity's action is not logout and
						// the event's status is not Reward. For a logout activity every event
						// opens a popup; for any other activity only events with Reward status do.
						// Each popup receives the mail and activity indexes.
						if (ActiveEventSingleton.SystemEmailList [i].activities [j].action != ActiveActionEnum.logout &&
							ActiveEventSingleton.SystemEmailList [i].activities [j].activeEvents [k].status != ActiveEventStatusEnum.Reward) {
							continue;
						}
						UIMethods.OpenPopUp (panel_privateMessage, null, false).GetComponent<UIPanel_PrivateMessage> ().Initial (i, j, this);
						tips.SetActive(true);
					}
				}
			}
		}
	}
	
	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_OpenEmailPanel()
	{
		UIMethods.OpenPopUp (panel_emailPanel, null, false);

	}

}
