/*
 * Help codes 1, 3 and 4; no member has the value 2.
 */
namespace evrilix.ListLabel11
{
	public enum LlHelpType
	{
		ShowContextHelp = 1,
		ShowIndex = 3,
		ShowHelpOnHelp = 4
	}
}
