/*
 * A size field, two bools and two int handles, with no paint RECT.
 */
namespace evrilix.ListLabel11
{
		public struct LlPage
	{
		public int			nSize;
		public bool			bDesignerPreview;
		public bool			bPreDraw;
		public int			hRefDC;
		public int			hPaintDC;
	}
}
