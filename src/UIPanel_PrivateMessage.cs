/*
 * Shows one system-email activity in a popup, and the activity's action decides what the close
 * button does. Initial looks the activity up by list index and activity index and may hide the
 * close button. BttnClick_Close then quits, opens the update address, or reopens the email panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIPanel_PrivateMessage : MonoBehaviour
{
	public Popup m_pop;
	public Text txt_title;
	public Text txt_content;
	public Button button_close;

	/// <summary>
	/// Stays null when Initial returns early; BttnClick_Close then only closes the popup.
	/// </summary>
	private ServeData_ActiveEvent m_event;
	private UIButton_Email m_panelmain;

	public void Initial(int listindex, int activityindex, UIButton_Email buttonemail)
	{
		m_panelmain = buttonemail;

		// A null email or activity leaves m_event null and the texts unchanged.
		if (ActiveEventSingleton.SystemEmailList[listindex] == null || ActiveEventSingleton.SystemEmailList[listindex].activities[activityindex] == null)
		{
			return;
		}
		else
		{
			m_event = ActiveEventSingleton.SystemEmailList[listindex].activities[activityindex];

			txt_title.text = m_event.title;
			txt_content.text = m_event.content;

			if (m_event.action == ActiveActionEnum.logout)
			{
				button_close.gameObject.SetActive(false);
				CC_GameManager gamemanager = FindObjectOfType(typeof(CC_GameManager)) as CC_GameManager;
				// For a logout action, the activity's state is written back with 0 as soon as the
				// popup is set up.
				gamemanager.rabbitmqclientmanager.WriteActivityInfo_SystemEmail(listindex, activityindex, 0);
			}
			else if (m_event.action == ActiveActionEnum.relogin)
			{
				button_close.gameObject.SetActive(false);

			}
			else if (m_event.action == ActiveActionEnum.update)
			{

			}
		}
	}

	/// <summary>
	/// Waits three seconds and then quits; the relogin variant below reloads scene 0 instead.
	/// </summary>
	IEnumerator waitFor3Second_logout()
	{
		yield return new WaitForSeconds(3.0f);

		Application.Quit();
	}

	IEnumerator waitFor3Second_Relogin()
	{
		yield return new WaitForSeconds(3.0f);

		SceneManager.LoadScene(0);
	}

	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_Close()
	{
		if (m_event == null)
		{
			m_pop.Close();
		}
		else if (m_event.action == ActiveActionEnum.logout)
		{
			Application.Quit();
		}
		else if (m_event.action == ActiveActionEnum.relogin)
		{
			Application.Quit();
		}
		else if (m_event.action == ActiveActionEnum.update)
		{
			// Update actions open the address stored in the activity's extra field, read back
			// through the WWW object's url.
			WWW test = new WWW(m_event.extra);
			Application.OpenURL(test.url);
		}
		else
		{
			m_panelmain.BttnClick_OpenEmailPanel();
			m_pop.Close();
		}
	}

}
