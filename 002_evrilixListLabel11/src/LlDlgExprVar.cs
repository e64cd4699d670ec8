/*
 * Byte-packed struct with the fields in declared order, plus two button bits; pszPage marshals as
 * a pointer to an ANSI string.
 */
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct LlDlgExprVarExt
	{
		public int			nSize;
		public int			nFunction;
		public int			hWndDialog;
		[MarshalAs(UnmanagedType.LPStr)]
		public string		pszPage;
		/// <summary>
		/// Inline buffer of 16385 characters including the terminating null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=16385)]
		public string		szValue;
		public bool			bFields;
		public int			nMask;
	}

	public enum LlDlgExprVarbtn
	{
		Enable = 0x0001,
		DoModal = 0x0002
	}
}
