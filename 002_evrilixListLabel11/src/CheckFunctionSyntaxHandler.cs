namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DesignerFunction.CheckFunctionSyntax, raised when the engine checks a call of the
	/// designer function. Returns void, so validity, error text and result type go back through e.
	/// </summary>
	public delegate void CheckFunctionSyntaxHandler(object sender, CheckFunctionSyntaxEventArgs e);
}
