/*
 * DeleteFile is 0, so an unset value means DeleteFile.
 */
namespace evrilix.ListLabel11
{
	public enum LlPreviewControlCloseMode
	{
		DeleteFile			= 0,
		KeepFile			= 1
	}
}
