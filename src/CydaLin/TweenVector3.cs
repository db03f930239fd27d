/*
 * Tweens a Vector3 from _from to _to, only on enabled axes.
 */
using UnityEngine;

namespace CydaLin
{
	public abstract class TweenVector3 : TweenFromTo<Vector3>
	{
		public bool toggleX = true;
		public bool toggleY = true;
		public bool toggleZ = true;
		
		protected TweenVector3()
		{
		}

		public override void OnTween(float factor)
		{
			// Starting from current leaves disabled axes unchanged; factor 0.5 from 0 to 10 gives
			// 5.
			Vector3 value = current;
			if (toggleX) value.x = (_to.x-_from.x)*factor + _from.x;
			if (toggleY) value.y = (_to.y-_from.y)*factor + _from.y;
			if (toggleZ) value.z = (_to.z-_from.z)*factor + _from.z;
			current = value;
		}
	}
}
