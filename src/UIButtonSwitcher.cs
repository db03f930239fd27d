using UnityEngine;
using Beebyte.Obfuscator;

/// <summary>
/// An on/off button. Its click first flips isOn (BttnClick_Switch), then the handler bound after it
/// reads the new isOn.
/// </summary>
public class UIButtonSwitcher : MonoBehaviour
{
	public bool isOn;
	public GameObject obj_On;
	public GameObject obj_Off;

	public void Refresh(bool on)
	{
		isOn = on;
		obj_On.SetActive(on);
		obj_Off.SetActive(!on);
	}

	[SkipRename]
	public void BttnClick_Switch()
	{
		Refresh(!isOn);
	}
}
