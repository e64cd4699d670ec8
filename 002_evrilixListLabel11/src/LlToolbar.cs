using System;

namespace evrilix.ListLabel11
{
		/// <summary>
		/// Five 4-byte ints in default layout, 20 bytes in all.
		/// </summary>
		public struct LlToolbar
	{
		public int			nSize;             /* Size of this structure */
		public int			hWnd;              /* Action window handle */
		public int			nType;			   /* either LL_PRV_ZOOM (zoom) or LL_PRV_GOTO. */
		public int			hMenu;             /* From calling application in ASYNC mode */
		public int			nParam;            /* Other parameter */
	}
}
