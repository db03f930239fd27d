using UnityEngine;
using CydaLin;

/// <summary>
/// A state of CustomStackSM; its rect is where the focus frame moves while it is current.
/// </summary>
public class CustomStackState : BaseStackStateComponent {
	public RectTransform rectTransform {
		get { return (RectTransform)transform; }
	}
}
