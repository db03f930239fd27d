using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's tip line: ShowTips and ShowErrors put the text in the tip and write it to the log.
/// </summary>
public class TipsCenterManager : MonoBehaviour
{
	public static TipsCenterManager instance;

	public Text txt_Tips;

	void Awake()
	{
		instance = this;
	}

	public void ShowTips(string tips)
	{
		txt_Tips.text = tips;
		txt_Tips.gameObject.SetActive(true);
		Debug.Log(tips);
	}

	public void ShowErrors(string errors)
	{
		txt_Tips.text = errors;
		txt_Tips.gameObject.SetActive(true);
		Debug.Log(errors);
	}
}
