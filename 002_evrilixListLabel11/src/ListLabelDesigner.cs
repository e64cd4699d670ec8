using System.ComponentModel.Design;

namespace evrilix.ListLabel11.Design
{
	/// <summary>
	/// Design-time designer of the ListLabel component; it adds nothing to the base designer.
	/// </summary>
	public class ListLabelDesigner : ComponentDesigner
	{
	}
}
