/*
 * Two 32-bit ints laid out consecutively with Pack=1, eight bytes in total.
 */
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct PointInt
	{
		public int x;
		public int y;
	}
}
