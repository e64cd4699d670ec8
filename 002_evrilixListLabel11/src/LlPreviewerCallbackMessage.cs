namespace evrilix.ListLabel11
{
	/// <summary>
	/// Messages the viewer control sends to ListLabelPreviewControl's callback.
	/// </summary>
	internal enum LlPreviewerCallbackMessage
	{
		LL_PVWN_PAGECHANGED		= 1,
		LL_PVWN_BUTTONPRESSED	= 8,
		LL_PVWN_REQBUTTONSTATES	= 9
	}
}
