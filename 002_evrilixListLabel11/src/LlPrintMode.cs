/*
 * Mode bits from 0x0100 upward; PreviewControl adds bit 1 to Preview, giving 0x0201.
 */
namespace evrilix.ListLabel11
{
	public enum LlPrintMode
	{
		Normal				= 0x0100,
		Preview				= 0x0200,
		PreviewControl		= Preview | 1,
		File				= 0x0400,
		Export				= 0x0800,
		MultipleJobs		= 0x1000,
		KeebJob				= 0x2000
	}
}
