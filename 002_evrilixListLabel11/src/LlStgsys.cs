/*
 * Storage types: a callback delegate, print flag bits, option ids in three numeric bands, and a
 * choice between two storage layouts.
 */
namespace evrilix.ListLabel11
{
	using System;

	/// <summary>
	/// Takes a 16-bit message, a pointer-sized parameter and a 32-bit user value, and returns an
	/// int.
	/// </summary>
	public delegate int LlStgsysCallbackHandler(Int16 nMsg, IntPtr lParam, int lUserParam);

	[FlagsAttribute]
	public enum LlStgsysPrintFlag
	{
		Empty				    = 0x0000,
		Fit				        = 0x0001,
		StackedCopies		    = 0x0002,
		TryPrinterCopies	    = 0x0004,
		Meter				    = 0x0010,
		AbortTableMeter		    = 0x0020,
		/// <summary>
		/// MeterMask is 0x70, covering Meter, AbortTableMeter and bit 0x0040, which no member
		/// names; AND with it to isolate all meter bits.
		/// </summary>
		MeterMask			    = (0x0010 + 0x0020 + 0x0040)
	}

	public enum LlStgsysOption
	{
		/// <summary>
		/// Ids fall in three bands, 0 to 12, 100 to 109 and 200 to 206, with no member at 202; the
		/// highest band is listed first.
		/// </summary>
		Has16BitPages           = 200,
		BoxType                 = 201,
		Units                   = 203,
		PrinterCount            = 204,
		IsStorage               = 205,
		EmfResolution           = 206,

		PageNumber              = 0,
		Copies                  = 1,
		Orientation             = 2,
		PhysicalPage            = 3,

		Printer_PixelsOffset_X  = 4,
		Printer_PixelsOffset_Y  = 5,

		Printer_Pixels_X        = 6,
		Printer_Pixels_Y        = 7,

		Printer_PhysicalPages_X = 8,
		Printer_PhysicalPages_Y = 9,

		Printer_PixelsPerInch_X = 10,
		Printer_PixelsPerInch_Y = 11,

		PrinterIndex            = 12,

		ProjectName             = 100,
		JobName                 = 101,
		PrinterName             = 102,
		PrinterDevice           = 103,
		PrinterPort             = 104,
		UserValue               = 105,
		Creation                = 106,
		Creation_Application    = 107,
		Creation_Dll            = 108,
		Creation_User           = 109
	}

	public enum LlStorageSystem
	{
		MultipleFiles = 0,
		SingleFile = 1
	}
}
