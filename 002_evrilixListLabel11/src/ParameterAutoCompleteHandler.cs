/*
 * Event signature taking a sender and ParameterAutoCompleteEventArgs, returning nothing.
 */
namespace evrilix.ListLabel11
{
	public delegate void ParameterAutoCompleteHandler(object sender, ParameterAutoCompleteEventArgs e);
}
