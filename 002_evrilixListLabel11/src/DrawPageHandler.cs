namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DrawPage, raised when something may be drawn on a page. Returns void; e carries the
	/// graphics to draw on.
	/// </summary>
	public delegate void DrawPageHandler(object sender, DrawPageEventArgs e);
}
