namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles ChangeDCPropertiesDoc, raised at the start of each print job. Returns void, so changes
	/// go through e.
	/// </summary>
	public delegate void ChangeDCPropertiesDocHandler(object sender, ChangeDCPropertiesDocEventArgs e);
}
