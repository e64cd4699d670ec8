using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace evrilix.ListLabel11.Design
{
	/// <summary>
	/// Drop-down editor of ListLabel.PreviewControl: lists "(none)" and the components of the
	/// form that printing hands the preview to (PrintPreviewControl, PrintPreviewDialog,
	/// ListLabelDocument, ListLabelPreviewControl).
	/// </summary>
	public class PreviewControlEditor : UITypeEditor
	{
		/// <summary>
		/// The value is picked from a drop-down list.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Shows the list and returns the chosen preview target, null for "(none)".
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			ArrayList names = new ArrayList();
			ArrayList values = new ArrayList();
			names.Add(DropDownListEditorHelper.NoneText);
			values.Add(null);
			DropDownListEditorHelper.AddComponents(context, new Predicate<object>(IsPreviewTarget), names, values);
			return DropDownListEditorHelper.Select(provider, value, names, values);
		}

		private static bool IsPreviewTarget(object component)
		{
			return (component is PrintPreviewControl) || (component is PrintPreviewDialog)
				|| (component is ListLabelDocument) || (component is ListLabelPreviewControl);
		}
	}
}
