// Stand-in for EnhancedScroller's SmallList (not served on NuGet): a growable array with a count.
// Clear keeps the storage and sets the count to 0, as the original does.
using System;

namespace EnhancedUI
{
	public class SmallList<T>
	{
		public T[] data;
		public int Count = 0;

		public T this[int i]
		{
			get { return data[i]; }
			set { data[i] = value; }
		}

		public void Add(T item)
		{
			if (data == null)
				data = new T[64];
			else if (Count == data.Length)
				Array.Resize(ref data, data.Length * 2);
			data[Count++] = item;
		}

		public void Clear()
		{
			Count = 0;
		}
	}
}
