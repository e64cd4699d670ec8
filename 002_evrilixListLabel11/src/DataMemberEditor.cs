using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;

namespace evrilix.ListLabel11.Design
{
	/// <summary>
	/// Drop-down editor of ListLabel.DataMember: lists "(none)" and the table names of the
	/// DataSet (or the DataViewManager's DataSet) that the edited object's DataSource holds.
	/// </summary>
	public class DataMemberEditor : UITypeEditor
	{
		/// <summary>
		/// The value is picked from a drop-down list.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Shows the list and returns the chosen table name, "" for "(none)".
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			ArrayList names = new ArrayList();
			ArrayList values = new ArrayList();
			names.Add(DropDownListEditorHelper.NoneText);
			values.Add("");

			DataSet dataSet = null;
			if ((context != null) && (context.Instance != null))
			{
				PropertyDescriptor property = TypeDescriptor.GetProperties(context.Instance)["DataSource"];
				object source = (property != null) ? property.GetValue(context.Instance) : null;
				if (source is DataSet)
				{
					dataSet = (DataSet)source;
				}
				else if (source is DataViewManager)
				{
					dataSet = ((DataViewManager)source).DataSet;
				}
			}
			if (dataSet != null)
			{
				foreach (DataTable table in dataSet.Tables)
				{
					names.Add(table.TableName);
					values.Add(table.TableName);
				}
			}

			return DropDownListEditorHelper.Select(provider, value, names, values);
		}
	}
}
