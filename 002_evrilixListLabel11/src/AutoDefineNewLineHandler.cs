namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles AutoDefineNewLine, raised in data-bound printing before the fields of each table line
	/// are defined. Returns void; extra fields are added to the component's Fields.
	/// </summary>
	public delegate void AutoDefineNewLineHandler(object sender, AutoDefineNewLineEventArgs e);
}
