/*
 * Print option ids 0 to 14; StartPage and Page both equal 1, so ToString on 1 may return either
 * name.
 */
namespace evrilix.ListLabel11
{
	public enum LlPrintOption
	{
		Copies					= 0,
		StartPage				= 1,
		Page					= 1,
		Offset					= 2,
		Copies_Supported		= 3,
		Units					= 4,
		FistPage				= 5,
		LastPage				= 6,
		JobPages				= 7,
		PrintOrder				= 8,
		PrintOrder_Printer1		= 9,
		PrintOrder_Printer2		= 10,
		DefaultPrinterInstalled = 11,
		Dialog_DestinationMask	= 12,
		Dialog_Destination		= 13,
		Dialog_OnlyPrinterCopies = 14
	}
}
