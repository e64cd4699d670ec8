/*
 * Four extension kinds numbered 1 to 4; zero has no name.
 */
namespace evrilix.ListLabel11
{
	public enum LlExtensionType
	{
		Export = 1,
		Barcode = 2,
		Object = 3,
		Wizard = 4
	}
}
