/*
 * Toggles the enabled state of a set of canvases: OpenCanvas shows them all, and CloseCanvas hides
 * every one but a chosen transform.
 */
using UnityEngine;
public class CanvasMaster : MonoBehaviour
{
	public Canvas[] canvas;
	
	public void OpenCanvas()
	{
		if (canvas == null) return;
		for (int i = 0; i < canvas.Length; ++i) 
		{
			canvas[i].enabled = true;
		}
	}

	/// <summary>
	/// 關閉指定canvas/transform 以外的canvas.
	/// </summary>
	/// <param name="except">不關閉的transform.</param>
	public void CloseCanvas(Transform except)
	{
		if (canvas == null) return;
		for (int i = 0; i < canvas.Length; ++i) {
			// The comparison is by reference, so only a canvas whose own transform is except stays
			// on, and a canvas under a child of except is still hidden.
			if (canvas[i].transform != except) {
				canvas[i].enabled = false;
			}
		}
	}
}
