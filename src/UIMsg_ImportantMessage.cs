/*
 * Shows a server event's title and content in a popup and, on the button press, acts on the
 * event's action: none closes the popup after calling the login menu's read-success handler,
 * update opens the event's extra field as a URL, and logout or relogin quit the application.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class UIMsg_ImportantMessage : MonoBehaviour {

	public Popup m_pop;
	public Text txt_Title;
	public Text txt_Content;
	public Text txt_Button;

	ServeData_ActiveEvent m_activeevents;

	public void Initial(ServeData_ActiveEvent activeevents)
	{
		// Marks the passed event object itself as read by setting readstatus to 1.
		activeevents.readstatus =1; //已读

		m_activeevents = activeevents;

		txt_Title.text = activeevents.title;

		txt_Content.text = activeevents.content;

		if(activeevents.action == ActiveActionEnum.logout)
		{
			txt_Button.text = "退出";
		}
		else if(activeevents.action == ActiveActionEnum.relogin)
		{
			txt_Button.text = "知道了";
		}
		else if(activeevents.action == ActiveActionEnum.update)
		{
			txt_Button.text = "去更新";
		}
	}

	[SkipRename] public void BttnClick_Close()
	{
		if(m_activeevents.action==ActiveActionEnum.none)
		{
			// The login menu is looked up at click time; if none exists, the popup still closes.
			UIManager_LoginMenu menu = (UIManager_LoginMenu)FindObjectOfType(typeof(UIManager_LoginMenu));
			if(menu)
				menu.OnReadActivityInfo_Success();

			m_pop.Close();
		} else if(m_activeevents.action ==ActiveActionEnum.update)
		{
			WWW urlID = new WWW(m_activeevents.extra);
			Application.OpenURL(urlID.url);
		} else if(m_activeevents.action ==ActiveActionEnum.logout)
		{
			Application.Quit();
		} else if(m_activeevents.action ==ActiveActionEnum.relogin)
		{
			Application.Quit();
		}
	}
}
