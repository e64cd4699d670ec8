/*
 * A size field and one bool; a bool field marshals as a 4-byte BOOL by default.
 */
namespace evrilix.ListLabel11
{
	public struct LlDlgEditLineExParams
	{
		public int  nSize;
		public bool bEnableAskString;
	}
}
