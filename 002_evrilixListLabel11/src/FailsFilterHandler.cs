using System;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles FailsFilter, raised when the last record passed to printing did not match the
	/// filter condition. The arguments carry nothing.
	/// </summary>
	public delegate void FailsFilterHandler(object sender, EventArgs e);
}
