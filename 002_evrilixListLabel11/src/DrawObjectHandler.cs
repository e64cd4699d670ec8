namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DrawObject, raised before an object is output, so the handler can draw into its
	/// rectangle or hide it. Returns void, so the answer goes through e.
	/// </summary>
	public delegate void DrawObjectHandler(object sender, DrawObjectEventArgs e);
}
