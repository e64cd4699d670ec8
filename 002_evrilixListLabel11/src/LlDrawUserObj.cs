/*
 * Sequential struct: ANSI pointers for name, contents and parameters, int-sized handles and a
 * paint RECT; lpPtr is an int here.
 */
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
		public struct LlDrawUserObj
	{
		public int			nSize;
		[MarshalAs(UnmanagedType.LPStr)]
		public string			pszName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string			pszContents;
		public int			lPara;
		public int			lpPtr;
		public int			hPara;
		public bool			bIsotropic;
		[MarshalAs(UnmanagedType.LPStr)]
		public string			pszParameters;
		public int			hRefDC;
		public int			hPaintDC;
		public RECT			rcPaint;
		public int			nPaintMode;
	}
}
