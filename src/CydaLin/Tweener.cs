using UnityEngine;

namespace CydaLin
{
	/// <summary>
	/// Plays a tween while enabled: each frame the factor moves toward 1 (isForward) or back toward
	/// 0 over duration seconds, stops there, and is handed to OnTween. Enabling with isForward
	/// false plays it back from where it stands.
	/// </summary>
	public class Tweener : MonoBehaviour
	{
		public float duration = 1f;
		public bool isForward = true;
		protected float factor;

		protected virtual void Update()
		{
			float step = Time.deltaTime / duration;
			factor = Mathf.Clamp01(isForward ? factor + step : factor - step);
			OnTween(factor);
		}

		/// <summary>
		/// Applies the factor (0 at the start, 1 at the end) to what the tween drives.
		/// </summary>
		public virtual void OnTween(float factor)
		{
		}
	}
}
