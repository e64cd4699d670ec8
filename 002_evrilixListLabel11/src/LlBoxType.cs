namespace evrilix.ListLabel11
{
	/// <summary>
	/// The progress box LlPrintWithBoxStart shows while printing: a normal or a small box, or
	/// none, each with a wait message, a cancel button or a meter. The values count 0 to 8 in the
	/// order Normal, Small, None and, within each, wait, cancel, meter; None is the box-less
	/// wait. The print methods use Normalwait, and AutoBoxType defaults to NormalMeter.
	/// </summary>
	public enum LlBoxType
	{
		Normalwait				= 0,
		NormalCancel			= 1,
		NormalMeter				= 2,
		SmallWait				= 3,
		SmallCancel				= 4,
		SmallMeter				= 5,
		None					= 6,
		NoneCancel				= 7,
		NoneMeter				= 8
	}
}
