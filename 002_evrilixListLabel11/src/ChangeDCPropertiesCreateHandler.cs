namespace evrilix.ListLabel11
{
	/// <summary>
	/// Handles ChangeDCPropertiesCreate, raised when the printer device context is created. Returns
	/// void, so changes go through e.
	/// </summary>
	public delegate void ChangeDCPropertiesCreateHandler(object sender, ChangeDCPropertiesCreateEventArgs e);
}
