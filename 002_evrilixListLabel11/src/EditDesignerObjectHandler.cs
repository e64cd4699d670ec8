namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DesignerObject.EditDesignerObject, raised when the user edits the designer object.
	/// Returns void, so HasChanged goes back through e.
	/// </summary>
	public delegate void EditDesignerObjectHandler(object sender, EditDesignerObjectEventArgs e);
}
