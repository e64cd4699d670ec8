namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles EnableMenu, raised whenever the designer changes a menu. Returns void, so a handler
	/// reports back only through e.
	/// </summary>
	public delegate void EnableMenuHandler(object sender, EnableMenuEventArgs e);
}
