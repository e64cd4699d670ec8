/*
 * Four string option ids numbered 0 to 3 without gaps.
 */
namespace evrilix.ListLabel11
{
	public enum LlPrintOptionString
	{
		Destination_Filename			= 0,
		ExportDescription				= 1,
		Export							= 2,
		PrintJobname					= 3
	}
}
