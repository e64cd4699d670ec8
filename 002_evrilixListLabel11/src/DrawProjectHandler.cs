namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DrawProject, raised when something may be drawn on a label or card. Returns void; e
	/// carries the graphics to draw on.
	/// </summary>
	public delegate void DrawProjectHandler(object sender, DrawProjectEventArgs e);
}
