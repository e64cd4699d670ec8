namespace evrilix.ListLabel11
{
	/// <summary>
	/// Window messages ListLabelPreviewControl sends to the viewer control. The numbers are the
	/// literals the Unicode build's preview control sends for the same messages.
	/// </summary>
	internal enum LiPreviewMessage
	{
		LL_PVWM_LOAD					= 1029,
		LL_PVWM_SETOPTION				= 1030,
		LL_PVWM_QUERYCAN_EXIT			= 1032,
		LL_PVWM_SETZOOM					= 1034,
		LL_PVWM_ZOOMREVERT				= 1036,
		LL_PVWM_ZOOMRESET				= 1037,
		LL_PVWM_TIMES2					= 1038,
		LL_PVWM_GOTOPAGE				= 1044,
		LL_PVWM_QUERYCURPAGE			= 1045,
		LL_PVWM_QUERYPAGECOUNT			= 1046,
		LL_PVWM_PRINTCURRENTPAGE		= 1055,
		LL_PVWM_PRINTALLPAGES			= 1056,
		LL_PVWM_SETBUTTONSTATES			= 1059,
		LL_TOOLBUTTON_SAVEAS			= 1061,
		LL_TOOLBUTTON_SENDTO			= 1063,
		LL_PVWM_SETOPTIONSTRING			= 1064,
		LL_PVWM_GETOPTIONSTRING			= 1065,
		LL_PVWM_QUERYOPTIONSTRINGSIZE	= 1066,
		LL_PVWM_SETCALLBACK				= 1067,
		LL_PVWM_QUERYBUTTONENABLED		= 1069
	}
}
