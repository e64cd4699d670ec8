namespace evrilix.ListLabel11
{
		/// <summary>
		/// Default sequential layout, in which the three bools marshal as 4-byte BOOLs.
		/// </summary>
		public struct LlGroup
	{
		public int			nSize;
		public int			hRefDC;
		public int			hPaintDC;
		public RECT			rcPaint;
		public int			fntHeader;		/* in Header and also rcField */
		public int			fntBody;		/* Fixed field-size for body */
		public int			fntFooter;
		public int			nHeight;
		public bool			bPaint;
		public bool			bFrameLeft;		/* Print frame around table ? */
		public bool			bFrameRight;
		public int			lParam;
		public int			lpParam;
		public int			nColumns;
		public int			lpColumns;
	}
}
