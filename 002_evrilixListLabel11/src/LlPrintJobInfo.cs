/*
 * Job record whose device name is an inline 80-character buffer, so longer names are truncated.
 */
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
		public struct LlPrintJobInfo
	{
		public int			nSize;
		public int			hJob;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
		public string		sDeviceName;
		public int			nJobID;
		public int			nJobStatus;
	}
}
