namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DrawUserObject, raised when a user object is to be drawn. Returns void; e carries the
	/// graphics to draw on.
	/// </summary>
	public delegate void DrawUserObjectHandler(object sender, DrawUserObjectEventArgs e);
}
