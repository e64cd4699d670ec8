namespace evrilix.ListLabel11
{
	using System;

	/// <summary>
	/// The engine's notification callback (LlCore.LlSetNotificationCallback): nMsg names the
	/// notification, lParam points to its data, lUserParam is the job's user value, and the int
	/// returned is the answer the engine reads. The engine keeps only a function pointer, so keep
	/// a reference to the delegate for as long as it is registered.
	/// </summary>
	public delegate int LlCallbackHandler(Int16 nMsg, IntPtr lParam, int lUserParam);
}
