namespace evrilix.ListLabel11
{
	/// <summary>
	/// Whether a barcode prints its text, as LlFieldType's Barcode_With_Text (256) and
	/// Barcode_Without_Text (512) say; DontCare (0) leaves it to the layout. ElementBaseCollection
	/// ORs the mode onto the LlBarcodeType, so EAN8 With_Text is 0x40000101.
	/// </summary>
	public enum LlBarcodeTextmode
	{
		DontCare				= 0,
		With_Text				= 256,
		Without_Text			= 512
	}
}
