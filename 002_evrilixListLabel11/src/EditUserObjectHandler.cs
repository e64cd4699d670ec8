namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles EditUserObject, raised when a user object's settings are to be edited in its own
	/// dialog. Returns void, so the new parameters go back through e.
	/// </summary>
	public delegate void EditUserObjectHandler(object sender, EditUserObjectEventArgs e);
}
