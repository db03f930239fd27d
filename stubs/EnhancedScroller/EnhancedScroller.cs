// Stand-in for EnhancedScroller v2 (not served on NuGet), a vertical list. ReloadData asks the
// delegate for the number of cells, their sizes and their views (the delegate gets them through
// GetCellView(prefab), which reuses a recycled view of that prefab or instantiates the prefab under
// the scroller's container), and lays every cell out top to bottom in the container, which is the
// ScrollRect's content. The scroll position is the container's local y. A velocity moves it and
// decays; with snapping on, the motion ends by centring the cell under the middle of the view and
// calling scrollerSnapped. A new layout (ReloadData) is a change of the ScrollRect's value too: on the
// next Update a snapping scroller no faster than its snap threshold snaps then, as the ScrollRect's
// onValueChanged makes it do. As the position moves, a cell that leaves the view is recycled and one that comes into
// it is asked of the delegate again (so it shows its data as it is then), each raising cellViewVisibilityChanged.
// A looping scroller (loop) wraps its position round the list instead of stopping at an edge.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
	public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex);
	public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);

	public class EnhancedScroller : MonoBehaviour
	{
		public enum TweenType
		{
			immediate
		}

		private const float DecelerationRate = 0.135f;

		public bool loop;
		public bool snapping;
		public float snapVelocityThreshold;
		public ScrollerSnappedDelegate scrollerSnapped;
		public CellViewVisibilityChangedDelegate cellViewVisibilityChanged;

		private IEnhancedScrollerDelegate _delegate;
		private bool _reloadData;
		private bool _laidOut;
		private RectTransform _container;
		private Transform _recycled;
		private readonly List<EnhancedScrollerCellView> _activeCellViews = new List<EnhancedScrollerCellView>();
		private readonly List<EnhancedScrollerCellView> _recycledCellViews = new List<EnhancedScrollerCellView>();
		private readonly List<float> _offsets = new List<float>();
		private readonly List<float> _sizes = new List<float>();
		private readonly List<bool> _visible = new List<bool>();
		private float _totalSize;

		public IEnhancedScrollerDelegate Delegate
		{
			get { return _delegate; }
			set { _delegate = value; _reloadData = true; }
		}

		public Vector2 Velocity { get; set; }

		public float LinearVelocity
		{
			get { return Velocity.y; }
			set { Velocity = new Vector2(0f, value); }
		}

		private RectTransform Container
		{
			get
			{
				if (!_container)
				{
					GameObject go = new GameObject("Container");
					_container = go.AddComponent<RectTransform>();
					_container.SetParent(transform, false);
					ScrollRect scrollRect = GetComponent<ScrollRect>();
					if (!scrollRect)
						scrollRect = gameObject.AddComponent<ScrollRect>();
					scrollRect.content = _container;
					GameObject recycled = new GameObject("Recycled Cells");
					recycled.transform.SetParent(transform, false);
					recycled.SetActive(false);
					_recycled = recycled.transform;
				}
				return _container;
			}
		}

		private float ScrollPosition
		{
			get { return Container.localPosition.y; }
			set { Vector3 p = Container.localPosition; Container.localPosition = new Vector3(p.x, value, p.z); }
		}

		private float ViewSize
		{
			get { RectTransform rt = transform as RectTransform; return rt != null ? rt.rect.height : 0f; }
		}

		private float MaxScrollPosition
		{
			get { return Mathf.Max(_totalSize - ViewSize, 0f); }
		}

		void Update()
		{
			if (_reloadData)
				ReloadData();
			if (_laidOut)
			{
				_laidOut = false;
				if (snapping && Mathf.Abs(Velocity.y) <= snapVelocityThreshold)
				{
					Snap();
					return;
				}
			}
			if (Velocity.y == 0f)
				return;
			float position = ScrollPosition + Velocity.y * Time.deltaTime;
			bool atEdge = !loop && (position < 0f || position > MaxScrollPosition);
			ScrollPosition = loop ? Wrap(position) : Mathf.Clamp(position, 0f, MaxScrollPosition);
			LinearVelocity = Velocity.y * Mathf.Pow(DecelerationRate, Time.deltaTime);
			RaiseVisibilityChanges();
			float speed = Mathf.Abs(Velocity.y);
			if (atEdge || speed < 1f || (snapping && speed < snapVelocityThreshold))
			{
				Velocity = Vector2.zero;
				if (snapping)
					Snap();
			}
		}

		public void ReloadData()
		{
			_reloadData = false;
			for (int i = _activeCellViews.Count - 1; i >= 0; i--)
				RecycleCell(_activeCellViews[i]);
			_activeCellViews.Clear();
			_offsets.Clear();
			_sizes.Clear();
			_visible.Clear();
			_totalSize = 0f;
			if (_delegate == null)
				return;
			int count = _delegate.GetNumberOfCells(this);
			for (int i = 0; i < count; i++)
			{
				float size = _delegate.GetCellViewSize(this, i);
				_offsets.Add(_totalSize);
				_sizes.Add(size);
				_totalSize += size;
			}
			Container.sizeDelta = new Vector2(Container.sizeDelta.x, _totalSize);
			for (int i = 0; i < count; i++)
				_activeCellViews.Add(AddCellView(i));
			ScrollPosition = Mathf.Clamp(ScrollPosition, 0f, MaxScrollPosition);
			for (int i = 0; i < count; i++)
				_visible.Add(InView(i));
			_laidOut = true;
		}

		private float Wrap(float position)
		{
			return _totalSize > 0f ? ((position % _totalSize) + _totalSize) % _totalSize : 0f;
		}

		// Whether a part of cell i lies in the view (for a looping scroller, also where the list starts over).
		private bool InView(int i)
		{
			float top = ScrollPosition, bottom = ScrollPosition + ViewSize;
			bool shown = _offsets[i] < bottom && _offsets[i] + _sizes[i] > top;
			return shown || (loop && _offsets[i] + _totalSize < bottom);
		}

		private void RaiseVisibilityChanges()
		{
			for (int i = 0; i < _activeCellViews.Count; i++)
			{
				bool shown = InView(i);
				if (shown == _visible[i])
					continue;
				_visible[i] = shown;
				RecycleCell(_activeCellViews[i]);
				_activeCellViews[i] = shown ? AddCellView(i) : null;
			}
		}

		// Asks the delegate for the view of cell i, with its data as it is now, and places it.
		private EnhancedScrollerCellView AddCellView(int i)
		{
			EnhancedScrollerCellView cellView = _delegate.GetCellView(this, i, i);
			cellView.cellIndex = i;
			cellView.dataIndex = i;
			cellView.active = true;
			cellView.transform.SetParent(Container, false);
			cellView.transform.localPosition = new Vector3(0f, -_offsets[i], 0f);
			RectTransform rt = cellView.transform as RectTransform;
			if (rt != null)
				rt.sizeDelta = new Vector2(rt.sizeDelta.x, _sizes[i]);
			if (cellViewVisibilityChanged != null)
				cellViewVisibilityChanged(cellView);
			return cellView;
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
		{
			for (int i = 0; i < _recycledCellViews.Count; i++)
			{
				EnhancedScrollerCellView recycled = _recycledCellViews[i];
				if (recycled && recycled.prefab == cellPrefab)
				{
					_recycledCellViews.RemoveAt(i);
					recycled.transform.SetParent(Container, false);
					return recycled;
				}
			}
			EnhancedScrollerCellView cellView = Instantiate(cellPrefab);
			cellView.prefab = cellPrefab;
			cellView.gameObject.SetActive(true);
			cellView.transform.SetParent(Container, false);
			cellView.transform.localPosition = Vector3.zero;
			cellView.transform.localRotation = Quaternion.identity;
			return cellView;
		}

		public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true, TweenType tweenType = TweenType.immediate, float tweenTime = 0f)
		{
			float position = _offsets[dataIndex] - scrollerOffset * ViewSize + cellOffset * _sizes[dataIndex];
			ScrollPosition = Mathf.Clamp(position, 0f, MaxScrollPosition);
		}

		private void RecycleCell(EnhancedScrollerCellView cellView)
		{
			if (!cellView)
				return;
			cellView.transform.SetParent(_recycled, false);
			cellView.cellIndex = 0;
			cellView.dataIndex = 0;
			cellView.active = false;
			_recycledCellViews.Add(cellView);
			if (cellViewVisibilityChanged != null)
				cellViewVisibilityChanged(cellView);
		}

		// Centres the cell under the middle of the view and reports it.
		private void Snap()
		{
			if (_sizes.Count == 0)
				return;
			float watch = ScrollPosition + ViewSize * 0.5f;
			if (loop)
				watch = Wrap(watch);
			int index = _sizes.Count - 1;
			for (int i = 0; i < _sizes.Count; i++)
			{
				if (watch < _offsets[i] + _sizes[i])
				{
					index = i;
					break;
				}
			}
			float centred = _offsets[index] + _sizes[index] * 0.5f - ViewSize * 0.5f;
			ScrollPosition = loop ? Wrap(centred) : Mathf.Clamp(centred, 0f, MaxScrollPosition);
			RaiseVisibilityChanges();
			if (scrollerSnapped != null)
				scrollerSnapped(this, index, index);
		}
	}
}
