namespace evrilix.ListLabel11
{
	/// <summary>
	/// Option numbers sent as wParam with LlPreviewMessage.LL_PVWM_SETOPTION.
	/// </summary>
	internal enum LlPreviewerOptions
	{
		ShowToolbar		= 2,
		ShowThumbnails	= 3,
		SaveAs			= 8,
		BackColor		= 10
	}
}
