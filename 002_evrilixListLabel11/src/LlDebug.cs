/*
 * Bits combined with OR; Disabled is zero, the value with no bit set, and LogToFile is 0x40.
 */
namespace evrilix.ListLabel11
{
	using System;

	[FlagsAttribute]
	public enum LlDebug
	{
		Disabled        = 0x0000,
		Enabled         = 0x0001,
		DWG             = 0x0002,
		NoCallbacks     = 0x0004,
		NoStorage       = 0x0008,
		LogToFile       = 0x0040,
		NoSysInfo       = 0x0020
	}
}
