/*
 * Version item selectors numbered 1 to 5; zero has no member.
 */
namespace evrilix.ListLabel11
{
	public enum LlVersion
	{
		Major				= 1,
		Minor				= 2,
		SerialNumber_LO		= 3,
		SerialNumber_HI		= 4,
		OEM_Number			= 5
	}
}
