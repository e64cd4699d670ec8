/*
 * Event signature taking a sender and ModifyMenuEventArgs, returning nothing.
 */
namespace evrilix.ListLabel11
{
	public delegate void ModifyMenuHandler(object sender, ModifyMenuEventArgs e);
}
