/*
 * Millimeter_1_10 is 0 here, the reverse of LlMetric's numbering.
 */
namespace evrilix.ListLabel11
{
	public enum LlUnits
	{
		Millimeter_1_10			= 0,
		Inch_1_100				= 1,
		Inch_1_1000				= 2
	}
}
