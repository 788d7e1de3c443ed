// The engine's stand-in: the lines that RemoveLines found and erased.
using System.Collections.Generic;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A removed line: its end points along its middle (inclusive), its thickness in pixels and
	/// whether it runs vertically.
	/// </summary>
	public class RemovedLine : IRemovedLine
	{
		internal RemovedLine(int startX, int startY, int endX, int endY, int width, bool vertical)
		{
			StartX = startX;
			StartY = startY;
			EndX = endX;
			EndY = endY;
			Width = width;
			Vertical = vertical;
		}

		public int StartX { get; }
		public int StartY { get; }
		public int EndX { get; }
		public int EndY { get; }
		public int Width { get; }
		public bool Vertical { get; }
	}

	public class RemovedLines : ItemList<IRemovedLine>, IRemovedLines
	{
		internal RemovedLines(IEnumerable<RemovedLine> lines)
		{
			items.AddRange(lines);
		}
	}
}
