using System.ComponentModel;

namespace evrilix.ListLabel11.Design
{
	/// <summary>
	/// Shows a DesignerFunctionParameter expandable in a property grid, with its Type and
	/// Description as sub-properties.
	/// </summary>
	public class DesignerFunctionParameterConverter : ExpandableObjectConverter
	{
	}
}
