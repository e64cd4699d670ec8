namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DesignerObject.DrawDesignerObject, raised when the designer object is to be drawn.
	/// Returns void; e carries the graphics and the clip rectangle.
	/// </summary>
	public delegate void DrawDesignerObjectHandler(object sender, DrawDesignerObjectEventArgs e);
}
