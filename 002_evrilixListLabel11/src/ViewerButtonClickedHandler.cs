/*
 * Event signature taking a sender and ViewerButtonClickedEventArgs, returning nothing.
 */
namespace evrilix.ListLabel11
{
	public delegate void ViewerButtonClickedHandler(object sender, ViewerButtonClickedEventArgs e);
}
