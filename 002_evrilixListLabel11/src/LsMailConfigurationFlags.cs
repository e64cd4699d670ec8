/*
 * Distinct bits 1, 2 and 4, which can be combined with OR.
 */
namespace evrilix.ListLabel11
{
	public enum LsMailConfigurationFlags
	{
		Global = 1,
		User = 2,
		Provider = 4
	}
}
