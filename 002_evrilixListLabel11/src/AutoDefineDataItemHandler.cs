namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles AutoDefineTable, AutoDefineTableRelation and AutoDefineTableSortOrder, raised for each
	/// table, relation or sort order data binding declares. Returns void, so Suppress and a new
	/// DisplayName go back through e.
	/// </summary>
	public delegate void AutoDefineDataItemHandler(object sender, AutoDefineDataItemEventArgs e);
}
