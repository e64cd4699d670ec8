/*
 * Like LlDrawUserObj without the paint fields, except that lpPtr marshals as an ANSI string and
 * nParaBufSize is added.
 */
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
		public struct LlEditUserObj
	{
		public int			nSize;
		[MarshalAs(UnmanagedType.LPStr)]
		public string			pszName;
		public int			lPara;
		[MarshalAs(UnmanagedType.LPStr)]
		public string			lpPtr;
		public int			hPara;
		public bool			bIsotropic;
		public int			hWnd;
		[MarshalAs(UnmanagedType.LPStr)]
		public string			pszParameters;
		public int			nParaBufSize;
	}
}
