using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;

namespace evrilix.ListLabel11.Design
{
	/// <summary>
	/// Drop-down editor of ListLabel.DataSource: lists "(none)" and the components of the form
	/// that LlDataSource.Init accepts (DataSet, DataTable, DataView, DataViewManager,
	/// IDataReader, IListSource, IList and IEnumerable).
	/// </summary>
	public class DataSourceEditor : UITypeEditor
	{
		/// <summary>
		/// The value is picked from a drop-down list.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Shows the list and returns the chosen data source, null for "(none)".
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			ArrayList names = new ArrayList();
			ArrayList values = new ArrayList();
			names.Add(DropDownListEditorHelper.NoneText);
			values.Add(null);
			DropDownListEditorHelper.AddComponents(context, new Predicate<object>(IsDataSource), names, values);
			return DropDownListEditorHelper.Select(provider, value, names, values);
		}

		private static bool IsDataSource(object component)
		{
			return (component is DataSet) || (component is DataTable) || (component is DataView)
				|| (component is DataViewManager) || (component is IDataReader)
				|| (component is IListSource) || (component is IEnumerable);
		}
	}
}
