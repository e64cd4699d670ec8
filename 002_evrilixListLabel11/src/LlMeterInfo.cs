/*
 * A record of total and current counters with a job int, plus job codes 1 to 3.
 */
namespace evrilix.ListLabel11
{
		public struct LlMeterInfo
	{
		public int			nSize;
		public int			hWnd;
		public int			nTotal;
		public int			nCurrent;
		public int			nJob;
	}

	public enum LlMeterJob
	{
		Load = 1,
		Save = 2,
		ConsistencyCheck = 3
	}
}
