namespace evrilix.ListLabel11
{
	/// <summary>
	/// Toolbar button numbers the viewer control asks about with
	/// LlPreviewerCallbackMessage.LL_PVWN_REQBUTTONSTATES. ZOOMCOMBO is 125 and PAGERANGE 124.
	/// </summary>
	internal enum LlPreviewerToolbarButton
	{
		LL_BTN_ZOOMTIMES2		= 100,
		LL_BTN_ZOOMREVERT		= 101,
		LL_BTN_GOTOFIRST		= 102,
		LL_BTN_GOTOLAST			= 103,
		LL_BTN_GOTOPREV			= 104,
		LL_BTN_GOTONEXT			= 105,
		LL_BTN_ZOOMRESET		= 108,
		LL_BTN_PRINTCURRENTPAGE	= 112,
		LL_BTN_PRINTALLPAGES	= 113,
		LL_BTN_EXIT				= 114,
		LL_BTN_SENDTO			= 115,
		LL_BTN_SAVEAS			= 116,
		LL_BTN_PRINTTOFAX		= 117,
		LL_BTN_PAGERANGE		= 124,
		LL_BTN_ZOOMCOMBO		= 125
	}
}
