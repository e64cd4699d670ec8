/*
 * UI style codes 0 to 2; Standard is the zero default.
 */
namespace evrilix.ListLabel11
{
	public enum LlUIStyle
	{
		Standard = 0,
		OfficeXP = 1,
		Office2003 = 2
	}
}
