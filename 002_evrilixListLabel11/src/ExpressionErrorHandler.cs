namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles ExpressionError, raised when an expression of the project has an error. Returns void;
	/// e carries the error.
	/// </summary>
	public delegate void ExpressionErrorHandler(object sender, ExpressionErrorEventArgs e);
}
