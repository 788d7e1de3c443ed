// The engine's stand-in: the ordered list behind every collection object.
using System;
using System.Collections;
using System.Collections.Generic;

namespace IproPlusEngine
{
	/// <summary>
	/// A collection of engine objects. Indices start at Base (0, or 1 for the collections that the
	/// library documents as one-based); an index outside the list throws.
	/// </summary>
	public class ItemList<T> : EventSource
	{
		protected readonly List<T> items = new List<T>();
		protected readonly int Base;

		public ItemList(int indexBase = 0)
		{
			Base = indexBase;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public T this[int Index]
		{
			get { return items[Position(Index)]; }
		}

		public IEnumerator GetEnumerator()
		{
			return items.ToArray().GetEnumerator();
		}

		/// <summary>
		/// The list position of a caller's index.
		/// </summary>
		protected int Position(int Index)
		{
			int i = Index - Base;
			if (i < 0 || i >= items.Count)
				throw new ArgumentOutOfRangeException("Index", Index, "No item at this index; the collection has " + items.Count + ".");
			return i;
		}

		/// <summary>
		/// The list position of an index, or of the item itself, as the "index or object" parameters
		/// of Remove pass them.
		/// </summary>
		protected int Position(object IndexOrItem)
		{
			if (IndexOrItem is T)
			{
				int i = items.IndexOf((T) IndexOrItem);
				if (i < 0)
					throw new ArgumentException("The item is not in this collection.");
				return i;
			}
			return Position(Convert.ToInt32(IndexOrItem));
		}
	}
}
