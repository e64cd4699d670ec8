/*
 * Portrait is 1 and Landscape 2; the default zero has no name.
 */
namespace evrilix.ListLabel11
{
	public enum LlOrientation
	{
		Portrait				= 1,
		Landscape				= 2
	}
}
