using UnityEngine;

namespace CydaLin
{
	/// <summary>
	/// A tween between two values: a subclass reads and writes the driven value through current and
	/// sets it between _from and _to in OnTween.
	/// </summary>
	public abstract class TweenFromTo<T> : Tweener
	{
		[SerializeField] protected T _from;
		[SerializeField] protected T _to;

		public abstract T current { get; set; }
	}
}
