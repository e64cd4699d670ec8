namespace evrilix.ListLabel11
{
	/// <summary>
	/// Option numbers sent as wParam with LiPreviewMessage.LL_PVWM_SETOPTION; the numbers are
	/// those the Unicode build's preview control sends.
	/// </summary>
	internal enum LlPreviewerOptions
	{
		ShowToolbar		= 2,
		ShowThumbnails	= 3,
		SaveAs			= 8,
		BackColor		= 10
	}
}
