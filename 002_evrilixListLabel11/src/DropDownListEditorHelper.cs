using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace evrilix.ListLabel11.Design
{
	/// <summary>
	/// Shows a list box as the drop-down of a property grid entry and returns the entry the user
	/// clicked. Used by DataSourceEditor, DataMemberEditor and PreviewControlEditor. Closing the
	/// drop-down without a click keeps the old value.
	/// </summary>
	internal class DropDownListEditorHelper
	{
		/// <summary>
		/// The display text of the entry that stands for no value.
		/// </summary>
		internal const string NoneText = "(none)";

		private IWindowsFormsEditorService m_Service;
		private ListBox m_List;
		private bool m_Chosen;

		private DropDownListEditorHelper(IWindowsFormsEditorService service)
		{
			m_Service = service;
			m_List = new ListBox();
			m_List.BorderStyle = BorderStyle.None;
			m_List.Click += new EventHandler(List_Click);
		}

		private void List_Click(object sender, EventArgs e)
		{
			m_Chosen = (m_List.SelectedIndex >= 0);
			m_Service.CloseDropDown();
		}

		/// <summary>
		/// Lists the names, selects the one whose value equals the current value, and returns the
		/// value of the entry clicked, or the current value when none was clicked or no editor
		/// service is there.
		/// </summary>
		internal static object Select(IServiceProvider provider, object value, ArrayList names, ArrayList values)
		{
			IWindowsFormsEditorService service = null;
			if (provider != null)
			{
				service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			}
			if (service == null)
			{
				return value;
			}

			DropDownListEditorHelper helper = new DropDownListEditorHelper(service);
			try
			{
				for (int i = 0; i < names.Count; i++)
				{
					helper.m_List.Items.Add(names[i]);
					if (object.Equals(values[i], value))
					{
						helper.m_List.SelectedIndex = i;
					}
				}

				service.DropDownControl(helper.m_List);

				if (helper.m_Chosen)
				{
					return values[helper.m_List.SelectedIndex];
				}
				return value;
			}
			finally
			{
				helper.m_List.Dispose();
			}
		}

		/// <summary>
		/// Adds every sited component of the context's container that the filter accepts, under
		/// its site name.
		/// </summary>
		internal static void AddComponents(ITypeDescriptorContext context, Predicate<object> accepts, ArrayList names, ArrayList values)
		{
			if ((context == null) || (context.Container == null))
			{
				return;
			}
			foreach (IComponent component in context.Container.Components)
			{
				if ((component.Site != null) && (component != context.Instance) && accepts(component))
				{
					names.Add(component.Site.Name);
					values.Add(component);
				}
			}
		}
	}
}
