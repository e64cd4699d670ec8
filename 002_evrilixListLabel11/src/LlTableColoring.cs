/*
 * ListLabel is 0, so an unset value selects it.
 */
namespace evrilix.ListLabel11
{
	public enum LlTableColoring
	{
		ListLabel			= 0,
		Program				= 1,
		DontCare			= 2
	}
}
