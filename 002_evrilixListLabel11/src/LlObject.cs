/*
 * Sequential struct holding an ANSI name pointer, a type, a pre-draw flag, two int handles and a
 * paint RECT.
 */
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
		public struct LlObject
	{
		public int			nSize;
		[MarshalAs(UnmanagedType.LPStr)]
		public string		pszName;
		public int			nType;
		public bool			bPreDraw;
		public int			hRefDC;
		public int			hPaintDC;
		public RECT			rcPaint;
	}
}
