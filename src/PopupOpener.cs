using UnityEngine;

/// <summary>
/// Opens a copy of popupPrefab on the canvas this object sits in.
/// </summary>
public class PopupOpener : MonoBehaviour
{
	public GameObject popupPrefab;

	protected Canvas m_canvas;

	protected void Start()
	{
		m_canvas = GetComponentInParent<Canvas>();
	}

	public virtual void OpenPopup()
	{
		GameObject popup = (GameObject)Instantiate(popupPrefab);
		popup.SetActive(true);
		popup.transform.localScale = Vector3.zero;
		popup.transform.SetParent(m_canvas.transform, false);
		popup.GetComponent<Popup>().Open(null, false);
	}
}
