namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles InfoMeter, raised to report progress of a possibly long operation. Returns void; e
	/// carries the progress.
	/// </summary>
	public delegate void InfoMeterHandler(object sender, InfoMeterEventArgs e);
}
