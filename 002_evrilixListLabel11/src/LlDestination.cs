/*
 * Single bits 1, 2, 4 and 8, so destinations can be OR'd together.
 */
namespace evrilix.ListLabel11
{
	public enum LlDestination
	{
		Printer			= 1,
		Preview			= 2,
		File			= 4,
		Extern			= 8
	}
}
