/*
 * Shows a title and description popup. The stored action string, compared against ActiveActionEnum
 * names, decides what the close button does: "none" closes the popup and "logout" quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class UIMsg_NormalMessage : MonoBehaviour {

	public Text txt_Title;
	public Text txt_Description;
	public Text txt_Button;
	public Popup m_pop;
	string action;

	public void Initial(string title, string des, string action)
	{
		txt_Title.text = title;
		txt_Description.text = des;
		this.action = action;

		if(action==ActiveActionEnum.logout.ToString())
		{
			txt_Button.text = "退出";
		}
	}

	[SkipRename] public void BttnClick_Close()
	{
		// Any other action string leaves the popup open.
		if(action ==ActiveActionEnum.none.ToString())
		{
			m_pop.Close();
		} else if(action ==ActiveActionEnum.logout.ToString())
		{
			Application.Quit();
		}
	}
}
