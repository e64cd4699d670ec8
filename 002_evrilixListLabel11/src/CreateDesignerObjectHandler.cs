namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DesignerObject.CreateDesignerObject, raised when the designer object is first placed
	/// on the workspace. Returns void; e carries the designer window.
	/// </summary>
	public delegate void CreateDesignerObjectHandler(object sender, CreateDesignerObjectEventArgs e);
}
