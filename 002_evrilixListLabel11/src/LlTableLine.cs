/*
 * Line record with paint and spacing RECTs, line counters and a zebra flag, plus line type codes
 * numbered like LlTableFieldType.
 */
namespace evrilix.ListLabel11
{
		public struct LlTableLine
	{
		public int			nSize;
		public int			nType;
		public int			hRefDC;
		public int			hPaintDC;
		public RECT			rcPaint;
		public int			nPageLine;
		public int			nLine;
		public int			nLineDef;
		public bool			bZebra;
		public RECT			rcSpacing;
	}

	public enum LlTableLineType 
	{
		Header				= 0,
		Body				= 1,
		Footer				= 2,
		Fill				= 3,
		GroupHeader			= 4,
		GroupFooter			= 5
	}
}
