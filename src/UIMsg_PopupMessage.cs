/*
 * Shows a server event's title and content. The detail button hands the condition of the event's
 * first active event to the game manager, which maps it to a prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class UIMsg_PopupMessage : MonoBehaviour {

	public Text txt_Title;
	public Text txt_Content;
	public Image img_ShowImage;

	ServeData_ActiveEvent m_activeevent;
	CC_GameManager gamemanager;

	public void Initial(ServeData_ActiveEvent activeevent, CC_GameManager gamemanager)
	{
		m_activeevent = activeevent;

		txt_Title.text = activeevent.title;

		txt_Content.text = activeevent.content;
		
		this.gamemanager = gamemanager;
	}

	[SkipRename] public void BttnClick_Detail()
	{
		// activeEvents must hold at least one entry when the button is pressed.
		ActiveEventConditionEnum _condition= m_activeevent.activeEvents[0].condition;
		gamemanager.ConditionEnumToPrefab(_condition);
	}
}
