/*
 * Field type codes built from one family bit plus a small subtype offset: Barcode 0x40000000,
 * Drawing 0x20000000, Text 0x10000000, Numeric 0x08000000, Date 0x04000000, Boolean 0x02000000,
 * RTF 0x01000000 and HTML 0x00800000, each a single distinct bit. The subtype sits in the low
 * bits, so Drawing_hBitmap is 0x20000000 + 4 = 0x20000004. Clearing the low 23 bits recovers the
 * family: 0x20000004 becomes 0x20000000.
 */
namespace evrilix.ListLabel11
{
	using System;

	/// <summary>
	/// With the Flags attribute, HasFlag and ToString treat subtypes as bit sets, which misleads:
	/// Barcode_Codabar (0x4000000B).HasFlag(Barcode_UPCE, 0x40000003) is true because 0xB contains
	/// 0x3, so compare subtypes with == instead.
	/// </summary>
	[FlagsAttribute]
	public enum LlFieldType
	{
		Text					                                = 0x10000000,
		/// <summary>
		/// Equals Text itself, so Text and Text_Allow_Wordwrap are one value and cannot be told
		/// apart.
		/// </summary>
		Text_Allow_Wordwrap                                     = (0x10000000 + 0),
		Text_Deny_Wordwrap                                      = (0x10000000 + 1),
		Text_Force_Wordwrap                                     = (0x10000000 + 2),

		Numeric				                                    = 0x08000000,

		Boolean				                                    = 0x02000000,

		Drawing				                                    = 0x20000000,
		Drawing_hMeta                                           = (0x20000000 + 1),
		Drawing_UserObject                                      = (0x20000000 + 2),
		Drawing_UserObject_Dialog                               = (0x20000000 + 3),
		Drawing_hBitmap                                         = (0x20000000 + 4),
		Drawing_hIcon                                           = (0x20000000 + 5),
		Drawing_hEMeta                                          = (0x20000000 + 6),

		RTF					                                    = 0x01000000,

		Barcode				                                    = 0x40000000,
		/// <summary>
		/// Barcode_EAN13 equals Barcode, so a bare Barcode family value reads as EAN13.
		/// </summary>
		Barcode_EAN13                                           = (0x40000000 + 0),
		Barcode_EAN8                                            = (0x40000000 + 1),
		Barcode_UPCA                                            = (0x40000000 + 2),
		Barcode_UPCE                                            = (0x40000000 + 3),
		Barcode_Code3of9                                        = (0x40000000 + 4),
		Barcode_Code2of5_Industrial                             = (0x40000000 + 5),
		Barcode_Code2of5_Interleaved                            = (0x40000000 + 6),
		Barcode_Code2of5_Datalogic                              = (0x40000000 + 7),
		Barcode_Code2of5_Matrix                                 = (0x40000000 + 8),
		Barcode_Postnet                                         = (0x40000000 + 9),
		Barcode_FIM                                             = (0x40000000 + 10),
		Barcode_Codabar                                         = (0x40000000 + 11),
		Barcode_EAN128                                          = (0x40000000 + 12),
		Barcode_CODE128                                         = (0x40000000 + 13),
		Barcode_DP_Leitcode                                     = (0x40000000 + 14),
		Barcode_DP_Identcode                                    = (0x40000000 + 15),
		Barcode_Germann_Parcel                                  = (0x40000000 + 16),
		Barcode_Code93                                          = (0x40000000 + 17),
		Barcode_MSI                                             = (0x40000000 + 18),
		Barcode_Code11                                          = (0x40000000 + 19),
		Barcode_MSI_10_CD                                       = (0x40000000 + 20),
		Barcode_MSI_10_10                                       = (0x40000000 + 21),
		Barcode_MSI_11_10                                       = (0x40000000 + 22),
		Barcode_MSI_10_Plain                                    = (0x40000000 + 23),
		/// <summary>
		/// Offsets jump from 23 to 64 here; 24 to 63 and 67 have no name.
		/// </summary>
		Barcode_PDF417                                          = (0x40000000 + 64),
		Barcode_Maxicode                                        = (0x40000000 + 65),
		Barcode_Maxicode_UPS                                    = (0x40000000 + 66),
		/// <summary>
		/// These two carry no family bit; at 256 and 512 they sit above every subtype offset, all
		/// of which are below 70, so they are OR'd onto a barcode type, e.g. Barcode_PDF417 |
		/// Barcode_With_Text = 0x40000140.
		/// </summary>
		Barcode_With_Text                                       = (0x00000000 + 256),
		Barcode_Without_Text                                    = (0x00000000 + 512),
		/// <summary>
		/// Zero, so OR-ing it in changes nothing, and it also equals default(LlFieldType).
		/// </summary>
		Barcode_Text_DontCore                                   = (0x00000000 + 0),
		Barcode_Datamatrix                                      = (0x40000000 + 68),
		Barcode_Aztec                                           = (0x40000000 + 69),

		Date				                                    = 0x04000000,
		Date_Delphi1                                            = (0x04000000 + 1),
		/// <summary>
		/// Date_Delphi, Date_MS and Date_OLE share 0x04000002, so ToString returns only one of the
		/// three names.
		/// </summary>
		Date_Delphi                                             = (0x04000000 + 2),
		Date_MS                                                 = (0x04000000 + 2),
		Date_OLE                                                = (0x04000000 + 2),
		Date_VFoxPro                                            = (0x04000000 + 3),
		Date_DMY                                                = (0x04000000 + 4),
		Date_MDY                                                = (0x04000000 + 5),
		Date_YMD                                                = (0x04000000 + 6),
		Date_YYYYMMDD                                           = (0x04000000 + 7),

		HTML				                                    = 0x00800000
	}
}
