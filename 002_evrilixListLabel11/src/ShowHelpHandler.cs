/*
 * Event signature taking a sender and ShowHelpEventArgs, returning nothing.
 */
namespace evrilix.ListLabel11
{
	public delegate void ShowHelpHandler(object sender, ShowHelpEventArgs e);
}
