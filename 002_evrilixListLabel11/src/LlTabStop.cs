/*
 * Delete is 0, so the default value selects Delete.
 */
namespace evrilix.ListLabel11
{
	public enum LlTabStop
	{
		Delete				= 0,
		Expand				= 1
	}
}
