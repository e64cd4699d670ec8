namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles DesignerFunction.EvaluateFunction, raised when the engine executes the designer
	/// function. Returns void, so the result value and type go back through e.
	/// </summary>
	public delegate void EvaluateFunctionHandler(object sender, EvaluateFunctionEventArgs e);
}
