using System;

namespace evrilix.ListLabel11
{
		public struct LlPrinter
	{
		public int			nSize;
		public bool			bFirst;                   /* TRUE : first call to storage task in current job (also for H) */
		public int			nCmd;                     /* Command identifier */
		public int			hWnd;                     /* Parent handle */
		public int			hDC;                      /* The device context */
		/// <summary>
		/// Default packing adds two bytes of padding here: nOrientation spans offsets 20 to 21, and
		/// bPhysPage starts at 24.
		/// </summary>
		public short		nOrientation;
		public bool			bPhysPage;                /* TRUE  : physical pages; FALSE : logical pages
													   *   Note: Be advised to return values consistent
													   *         in both, SETPHYSICALPAGE and
													   *         GETPHYSICALPAGE.
													   */
		public int			nBufSize;                 /* Size of device name buffer	*/
		public int			pszBuffer;                /* Buffer  for 2 PrinterDeviceNames */
		public int			nUniqueNumber;
		public int			nUniqueNumberCompare;
		public int			nPaperFormat;             /* INPUT: Paper size : Physical */
		public int			xPaperSize;               /* X size of sheet if LL_PAPER_USER : physical */
		public int			yPaperSize;               /* Y size of sheet if LL_PAPER_USER : physical */

	}

	public enum LlPrinterCmnd
	{
		/// <summary>
		/// Commands run from 1 to 12 and are passed as numbers, not bits.
		/// </summary>
		CreateDC				= 1,
		DeleteDC				= 2,
		SetOrientation			= 3,
		GetOrientation			= 4,
		Edit					= 5,
		GetDevicename			= 6,
		GetDrivername			= 7,
		GetPortname				= 8,
		ResetDC					= 9,
		ComparePrinter			= 10,
		GetPhysicalPage			= 11,
		SetPhysicalPage			= 12
	}

	public enum LlPrinterConfiguration
	{
		/// <summary>
		/// These are bits, so Save and Restore can be or-ed.
		/// </summary>
		Save					= 0x0001,
		Restore					= 0x0002
	}

	public enum LlPrinterIndex
	{
		/// <summary>
		/// AllPages is -1; FirstPage is zero and therefore the default.
		/// </summary>
		AllPages				= -1,
		FirstPage				= 0,
		FollowingPages			= 1
	}

	public enum LlPrintorder
	{
		/// <summary>
		/// Horizontal_LTRB is zero and so the default order.
		/// </summary>
		Horizontal_LTRB		= 0,
		Vertical_LTRB		= 1,
		Horizontal_RBLT		= 2,
		Vertical_RBLT		= 3
	}
}
