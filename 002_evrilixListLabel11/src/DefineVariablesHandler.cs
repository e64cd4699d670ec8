namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DefineVariables, raised by Print and Design when the variables are needed. Returns
	/// void; the handler defines them through the component's Variables and reports back through e.
	/// </summary>
	public delegate void DefineVariablesHandler(object sender, DefineElementsEventArgs e);
}
