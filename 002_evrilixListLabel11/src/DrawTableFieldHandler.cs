namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DrawTableField, raised before a table cell is drawn so its colouring can be changed.
	/// Returns void, so the answer goes through e.
	/// </summary>
	public delegate void DrawTableFieldHandler(object sender, DrawTableFieldEventArgs e);
}
