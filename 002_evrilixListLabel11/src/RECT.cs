using System.Drawing;
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// A rectangle as the engine stores it: four ints, left, top, right and bottom, 16 bytes in
	/// that order. Right and bottom are edges, not sizes; the conversions to and from Rectangle
	/// keep them so, e.g. Rectangle(10, 20, 30, 40) becomes left 10, top 20, right 40, bottom 60.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		/// <summary>
		/// Converts to a Rectangle with the same edges.
		/// </summary>
		public static explicit operator Rectangle(RECT rect)
		{
			return Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
		}

		/// <summary>
		/// Converts from a Rectangle, taking its Left, Top, Right and Bottom edges.
		/// </summary>
		public static explicit operator RECT(Rectangle rectangle)
		{
			RECT rect;
			rect.left = rectangle.Left;
			rect.top = rectangle.Top;
			rect.right = rectangle.Right;
			rect.bottom = rectangle.Bottom;
			return rect;
		}
	}
}
