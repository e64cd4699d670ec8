/*
 * Event signature taking a sender and PrintJobInfoEventArgs, returning nothing.
 */
namespace evrilix.ListLabel11
{
	public delegate void PrintJobInfoHandler(object sender, PrintJobInfoEventArgs e);
}
