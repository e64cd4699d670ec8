/*
 * Three distinct bit values, 0x4, 0x10 and 0x10000, which can be combined with OR.
 */
namespace evrilix.ListLabel11
{
	public enum LlCtlOption
	{
		AddToSysMenu    = 0x0004,
		AlsoChildren    = 0x0010,
		ConverControls  = 0x10000
	}
}
