/*
 * Hidden is -1 and no member is 0, so the default value is unnamed.
 */
namespace evrilix.ListLabel11
{
	public enum LlViewerButtonState
	{
		Enabled = 1,
		Disabled = 2,
		Hidden = -1
	}
}
