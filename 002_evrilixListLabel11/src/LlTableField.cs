/*
 * Field record with two RECTs and an int type, plus field type codes 0 to 5 numbered the same as
 * LlTableLineType.
 */
namespace evrilix.ListLabel11
{
		public struct LlTableField
	{
		public int			nSize;
		public int			nType;
		public int			hRefDC;
		public int			hPaintDC;
		public RECT			rcPaint;
		public int			nLineDef;
		public int			nIndex;
		public RECT			rcSpacing;
	}

	public enum LlTableFieldType 
	{
		Header				= 0,
		Body				= 1,
		Footer				= 2,
		Fill				= 3,
		GroupHeader			= 4,
		GroupFooter			= 5
	}
}
