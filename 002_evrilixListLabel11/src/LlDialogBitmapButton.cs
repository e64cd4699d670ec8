namespace evrilix.ListLabel11
{
	/// <summary>
	/// Texts_2D is zero, so or-ing it into a dialog style changes nothing.
	/// </summary>
	public enum LlDialog3DText
	{
		 Texts_2D  = 0x0000,
		 Texts_3D = 0x8000
	}

	public enum LlDialogBitmapButton
	{
		Without_Bitmaps   = 0x2000,		/* use this if no bitmaps should be used */
		With_Bitmaps        = 0x0000		  /* This is default and you may omit it. */
	}

	public enum LlDialogFrame
	{
		/// <summary>
		/// Standard is zero; the two alternatives are the separate bits 0x1000 and 0x4000.
		/// </summary>
		Standard    = 0x0000,		// Standard border
		Alt_1       = 0x1000,		// Alternative thin border
		Alt_2       = 0x4000		// Alternative thin border
	}

	/// <summary>
	/// Modes run from 0 to 14, below the 0x1000 to 0x8000 frame, bitmap and 3D bits.
	/// </summary>
	public enum LlDialogMode
	{
		DontCare      = 0,
		SAA           = 1,
		evrilix_1      = 2,
		evrilix_2      = 3,
		evrilix_3      = 4,
		evrilix_4      = 5,
		evrilix_5      = 6,
		evrilix_6      = 7,
		CTL3D         = 8,
		Win95         = 9,
		Win98         = 10,
		Win98_Gray    = 11,
		OfficeXP      = 12,
		Office2003    = 13,
		Visual_Studio_2005 = 14
	}
}
