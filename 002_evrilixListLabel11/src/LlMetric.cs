/*
 * Inch_1_100 is 0 here but 1 in LlUnits, so never cast between the two enums.
 */
namespace evrilix.ListLabel11
{
	public enum LlMetric
	{
		Inch_1_100				= 0,
		Millimeter_1_10			= 1
	}
}
