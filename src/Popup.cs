using UnityEngine;

/// <summary>
/// A popup window of the GUI kit. A popup is a copy made from its prefab (UIMethods.OpenPopUp or a
/// PopupOpener), so closing it destroys it. Open may be given another canvas to hide while the
/// popup is up; Close_AutoOpenOtherCanvas shows that canvas again as it closes.
/// </summary>
public class Popup : MonoBehaviour
{
	GameObject m_otherCanvas;

	/// <summary>
	/// An opener puts the copy in at scale zero; opening brings it to full size.
	/// </summary>
	public void Open(GameObject otherCanvas, bool hideOtherCanvas)
	{
		transform.localScale = Vector3.one;
		m_otherCanvas = otherCanvas;
		if (otherCanvas && hideOtherCanvas)
			otherCanvas.SetActive(false);
	}

	public void Close()
	{
		Destroy(gameObject);
	}

	public void Close_AutoOpenOtherCanvas()
	{
		if (m_otherCanvas)
			m_otherCanvas.SetActive(true);
		Close();
	}
}
