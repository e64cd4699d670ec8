namespace evrilix.ListLabel11
{
	/// <summary>
	/// The barcode kinds of LlBarcode. Each value equals the LlFieldType.Barcode_* member of the
	/// same name (Barcode plus a subtype number), so ElementBaseCollection can OR it with an
	/// LlBarcodeTextmode and define the result as the field type. EAN14, UCC14 and PZN have no
	/// LlFieldType member; they take the next free subtypes, 24 to 26, after MSI_10_Plain (23).
	/// </summary>
	public enum LlBarcodeType
	{
		EAN13                                           = (0x40000000 + 0),
		EAN8                                            = (0x40000000 + 1),
		UPCA                                            = (0x40000000 + 2),
		UPCE                                            = (0x40000000 + 3),
		Code3of9                                        = (0x40000000 + 4),
		Code2of5_Industrial                             = (0x40000000 + 5),
		Code2of5_Interleaved                            = (0x40000000 + 6),
		Code2of5_Datalogic                              = (0x40000000 + 7),
		Code2of5_Matrix                                 = (0x40000000 + 8),
		Postnet                                         = (0x40000000 + 9),
		FIM                                             = (0x40000000 + 10),
		Codabar                                         = (0x40000000 + 11),
		EAN128                                          = (0x40000000 + 12),
		CODE128                                         = (0x40000000 + 13),
		DP_Leitcode                                     = (0x40000000 + 14),
		DP_Identcode                                    = (0x40000000 + 15),
		Germann_Parcel                                  = (0x40000000 + 16),
		Code93                                          = (0x40000000 + 17),
		MSI                                             = (0x40000000 + 18),
		Code11                                          = (0x40000000 + 19),
		MSI_10_CD                                       = (0x40000000 + 20),
		MSI_10_10                                       = (0x40000000 + 21),
		MSI_11_10                                       = (0x40000000 + 22),
		MSI_10_Plain                                    = (0x40000000 + 23),
		EAN14                                           = (0x40000000 + 24),
		UCC14                                           = (0x40000000 + 25),
		PZN                                             = (0x40000000 + 26),
		PDF417                                          = (0x40000000 + 64),
		Maxicode                                        = (0x40000000 + 65),
		Maxicode_UPS                                    = (0x40000000 + 66),
		Datamatrix                                      = (0x40000000 + 68),
		Aztec                                           = (0x40000000 + 69)
	}
}
