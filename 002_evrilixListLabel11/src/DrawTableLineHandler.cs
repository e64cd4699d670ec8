namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DrawTableLine, raised before a table line is drawn so its colouring can be changed.
	/// Returns void, so the answer goes through e.
	/// </summary>
	public delegate void DrawTableLineHandler(object sender, DrawTableLineEventArgs e);
}
