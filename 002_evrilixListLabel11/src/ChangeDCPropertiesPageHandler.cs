namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles ChangeDCPropertiesPage, raised at the start of each printed page. Returns void, so
	/// changes go through e.
	/// </summary>
	public delegate void ChangeDCPropertiesPageHandler(object sender, ChangeDCPropertiesPageEventArgs e);
}
