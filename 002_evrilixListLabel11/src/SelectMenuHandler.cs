/*
 * Event signature taking a sender and SelectMenuEventArgs, returning nothing.
 */
namespace evrilix.ListLabel11
{
	public delegate void SelectMenuHandler(object sender, SelectMenuEventArgs e);
}
