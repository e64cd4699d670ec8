using System;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DefinePrintOptions, raised after a print job has started so that options can be set.
	/// The arguments carry nothing.
	/// </summary>
	public delegate void DefinePrintOptionsHandler(object sender, EventArgs e);
}
