using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// Column information the engine fills in for LlCore.LlPrintGetColumnInfo. It holds only ints,
	/// so the marshaller pins it and passes its address, and the engine's answers are visible in
	/// the same object after the call. Set _nSize to the size of the block (12 bytes) before the
	/// call; the engine fills the column's field type (an LlFieldType value) and width.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class LlColumn
	{
		public int _nSize;
		public int nFieldType;
		public int nWidth;
	}
}
