/*
 * Two codes, 1 and 2; zero, the default value, has no name.
 */
namespace evrilix.ListLabel11
{
	public enum LlDeclareChartRow
	{
		ForObjects		= 1,
		ForTablefields	= 2
	}
}
