/*
 * Event signature taking a sender and ViewerButtonStateEventArgs, returning nothing.
 */
namespace evrilix.ListLabel11
{
	public delegate void ViewerButtonStateHandler(object sender, ViewerButtonStateEventArgs e);
}
