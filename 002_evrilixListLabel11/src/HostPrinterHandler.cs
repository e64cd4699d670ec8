namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles HostPrinter, raised when device contexts for designing and printing are requested.
	/// Returns void, so they are handed back through e.
	/// </summary>
	public delegate void HostPrinterHandler(object sender, HostPrinterEventArgs e);
}
