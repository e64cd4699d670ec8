namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles AutoDefineNewPage, raised in data-bound printing before the variables of a page are
	/// defined. Returns void; extra variables are added to the component's Variables.
	/// </summary>
	public delegate void AutoDefineNewPageHandler(object sender, AutoDefineNewPageEventArgs e);
}
