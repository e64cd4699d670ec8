/*
 * Event signature taking a sender and VariableHelpTextEventArgs, returning nothing.
 */
namespace evrilix.ListLabel11
{
	public delegate void VariableHelpTextHandler(object sender, VariableHelpTextEventArgs e);
}
