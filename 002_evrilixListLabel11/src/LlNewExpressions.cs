namespace evrilix.ListLabel11
{
	/// <summary>
	/// Disable is zero and therefore the default.
	/// </summary>
	public enum LlNewExpressions
	{
		Disable				= 0,
		Formula				= 1,		// only Numeric, Date, String and Boolean expressions
		Enhanced			= 2			// also Drawing and Barcode expressions
	}
}
