namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles AutoDefineField and AutoDefineVariable, raised for each field or variable data-bound
	/// printing is about to define. Returns void, so a new name or value, or Suppress, goes back
	/// through e.
	/// </summary>
	public delegate void AutoDefineElementHandler(object sender, AutoDefineElementEventArgs e);
}
