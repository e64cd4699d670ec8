namespace evrilix.ListLabel11
{
	/// <summary>
	/// How data-bound printing of a DataSet with relations treats the master table. None, the
	/// default of AutoMasterMode, prints the master rows alone as fields; AsFields defines each
	/// master row and then its detail rows as fields; AsVariables defines each master row as
	/// variables and its detail rows as fields, so it needs a data member.
	/// </summary>
	public enum LlAutoMasterMode
	{
		None					= 0,
		AsFields				= 1,
		AsVariables				= 2
	}
}
