/*
 * Internal option ids, visible only inside this assembly, numbered 1 to 0x0e in sequence and then
 * WantsExportFormat at 0x19.
 */
namespace evrilix.ListLabel11
{
	internal enum LlxObjectOptions
	{
		Language                             = 0x0001,
		Debug                                = 0x0002,
		CatchWidth                           = 0x0003,
		UsableInCell                         = 0x0004,
		UsableAsObject                       = 0x0005,
		Placement                            = 0x0006,
		HLibrary                             = 0x0007,
		DeviceResolutionX                    = 0x0008,
		DeviceResulutionY                    = 0x0009,
		IsChartingObject                     = 0x000a,
		HelpID                               = 0x000b,
		AutoSortAXIS                         = 0x000c,
		PrinterDC                            = 0x000d,
		ChangesDC                            = 0x000e,
		/// <summary>
		/// 0x19 is decimal 25, so 15 to 24 have no member between ChangesDC and this one.
		/// </summary>
		WantsExportFormat                    = 0x0019
	}
}
