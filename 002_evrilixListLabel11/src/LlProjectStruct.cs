/*
 * The same fields as LlPage, followed by a RECT for the paint area.
 */
namespace evrilix.ListLabel11
{
		public struct LlProjectStruct
	{
		public int			nSize;
		public bool			bDesignerPreview;
		public bool			bPreDraw;
		public int			hRefDC;
		public int			hPaintDC;
		public RECT			rcPaint;
	}
}
