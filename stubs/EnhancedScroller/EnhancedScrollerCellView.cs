// Stand-in for EnhancedScroller (not served on NuGet): the base of a cell view, with the indexes
// the scroller gives it and whether it is shown.
using System;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	public class EnhancedScrollerCellView : MonoBehaviour
	{
		[NonSerialized] public int cellIndex;
		[NonSerialized] public int dataIndex;
		[NonSerialized] public bool active;

		// The prefab this view was made from, so that a recycled view serves the same prefab again.
		[NonSerialized] internal EnhancedScrollerCellView prefab;

		public virtual void RefreshCellView() { }
	}
}
