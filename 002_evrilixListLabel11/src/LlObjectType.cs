/*
 * Object type codes 0 to 12; 9 has no member, and Marker (0) and LLX (11) are listed last.
 */
namespace evrilix.ListLabel11
{
	public enum LlObjectType
	{
		Text           = 1,
		Rectangle      = 2,
		Line           = 3,
		Barcode        = 4,
		Drawing        = 5,
		Table          = 6,
		Template       = 7,
		Ellipse        = 8,
		RTF            = 10,
		Chart          = 12,
		Marker         = 0,
		LLX            = 11
	}
}
