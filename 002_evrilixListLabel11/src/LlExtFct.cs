/*
 * Byte-packed struct with fixed inline buffers, szNewValue of 16385 and szError of 128 characters,
 * each including the null, plus expression result codes 1 to 6.
 */
using System;
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct LlExtFct
	{
		public int			nSize;
		[MarshalAs(UnmanagedType.LPStr)]
		public string		pszContents;
		public bool			bEvaluate;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=16385)]
		public string		szNewValue;	
		public bool			bError;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
		public string		szError;
	}

	public enum LlExprType
	{
		Double		= 1,
		Date		= 2,
		String		= 3,
		Bool		= 4,
		Drawing		= 5,
		Barcode		= 6,
	}
}
