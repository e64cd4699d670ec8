namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DefineFields, raised by Print and Design of list projects when the fields are needed.
	/// Returns void; the handler defines them through the component's Fields and reports back
	/// through e.
	/// </summary>
	public delegate void DefineFieldsHandler(object sender, DefineElementsEventArgs e);
}
