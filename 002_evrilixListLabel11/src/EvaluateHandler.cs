namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles Evaluate, raised for an expression that consists only of the function External$.
	/// Returns void, so the result goes back through e.
	/// </summary>
	public delegate void EvaluateHandler(object sender, EvaluateEventArgs e);
}
