/*
 * Three count selectors numbered 1 to 3; zero has no name.
 */
namespace evrilix.ListLabel11
{
	public enum LlGetChartObjectCount
	{
		ChartObjects = 1,
		ChartObjectsBeforeTable = 2,
		ChartObjectsChartColumns = 3
	}
}
