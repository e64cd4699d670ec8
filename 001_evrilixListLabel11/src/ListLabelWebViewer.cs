/*
 * A web server control that writes an HTML object element for a browser plugin, filling its
 * codebase, size and param tags from values kept in view state. The constructor seeds the defaults
 * once. Each property reads and writes its own view-state key, and Render builds the markup in one
 * pass and writes it to the output.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace evrilix.ListLabel11
{
	/*
	 * ListLabel Web Viewer Server Control
	 * 
	 * This is a simple custom server control class that is a 
	 * wrapper for the List & Label Web Viewer OCX
	*/

	[DefaultProperty("FileURL")]
	[ToolboxData("<{0}:ListLabelWebViewer runat=server></{0}:ListLabelWebViewer>")]
	public class ListLabelWebViewer : System.Web.UI.WebControls.WebControl
	{
		public ListLabelWebViewer()
		{
			// Define default properties
			if (ViewState["IsInit"] == null)
			{
				ViewState["FileURL"] = "";
				ViewState["CabFileURL"] = "cmll11v.cab";
				ViewState["CabFileVersion"] = "11,0,0,0";
				ViewState["ActiveXNotSupportedText"] = "<p>ActiveX support disabled. Unable to show plugin...</p>";
				ViewState["ToolBarEnabled"] = true;
				// Converting the int gives a pixel Unit, so the getters can cast the stored value
				// back without further conversion.
				ViewState["Width"] = (Unit)400;
				ViewState["Height"] = (Unit)300;

				ViewState["IsInit"] = true;
			}
		}

		[Category("Viewer"), PersistenceMode(PersistenceMode.Attribute), DefaultValue("")]
		[Description("URL to a List & Label file (*.LL)")]
		public string FileURL
		{
			get { return (string)ViewState["FileURL"]; }
			set { ViewState["FileURL"] = value; }
		}

		[Category("Viewer"), PersistenceMode(PersistenceMode.Attribute), DefaultValue("cmll11v.cab")]
		[Description("URL to the Viewer CAB file")]
		public string CabFileURL
		{
			get { return (string)ViewState["CabFileURL"]; }
			set { ViewState["CabFileURL"] = value; }
		}

		[Category("Viewer"), PersistenceMode(PersistenceMode.Attribute), DefaultValue("11,0,0,0")]
		[Description("Version of the Viewer CAB file")]
		public string CabFileVersion
		{
			get { return (string)ViewState["CabFileVersion"]; }
			set { ViewState["CabFileVersion"] = value; }
		}

		[Category("Viewer"), PersistenceMode(PersistenceMode.Attribute)]
		[Description("Text showed in the browser if ActiveX support is disabled")]
		[DefaultValue("<p>ActiveX support disabled. Unable to show plugin...</p>")]
		public string ActiveXNotSupportedText
		{
			get { return (string)ViewState["ActiveXNotSupportedText"]; }
			set { ViewState["ActiveXNotSupportedText"] = value; }
		}

		/// <summary>
		/// This override stores Width under this control's own view-state key instead of the base
		/// storage, so the value set here is the one Render writes.
		/// </summary>
		[Category("Appearance"), PersistenceMode(PersistenceMode.Attribute), DefaultValue("400")]
		public override Unit Width
		{
			get { return (Unit)ViewState["Width"]; }
			set { ViewState["Width"] = value; }
		}

		[Category("Appearance"), PersistenceMode(PersistenceMode.Attribute), DefaultValue("300")]
		public override Unit Height
		{
			get { return (Unit)ViewState["Height"]; }
			set { ViewState["Height"] = value; }
		}

		[Category("Appearance"), PersistenceMode(PersistenceMode.Attribute), DefaultValue(true)]
		public bool ToolBarEnabled
		{
			get { return (bool)ViewState["ToolBarEnabled"]; }
			set { ViewState["ToolBarEnabled"] = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Render OCX
			string code = "";
			code += "<object \n";
			code += " id=\"" + ID + "\"\n";
			code += " name=\"" + ID + "\"\n";

			code += " classid=\"CLSID:28EBE213-E7C7-11D0-B183-0040E994B582\"\n";
			// With the defaults the codebase becomes "cmll11v.cab#version=11,0,0,0", which tells
			// the browser where to download the plugin and which version it needs.
			code += " codebase=\"" + this.CabFileURL + "#version=" + this.CabFileVersion + "\"\n";

			code += " border=\"" + BorderWidth + "\"\n";
			// The Unit's string form is written, so the default of 400 renders as "400px".
			code += " width=\"" + Width + "\"\n";
			code += " height=\"" + Height + "\"\n";
			code += " class=\"" + CssClass + "\"\n";
			code += ">\n";

			// Set parameters
			code += "\n";
			code += " <param name=\"FileURL\" value=\"" + FileURL + "\">\n";
			// The exit button is always hidden, while the toolbar and enabled state follow the
			// control's properties.
			code += " <param name=\"ShowExitButton\" value=\"False\">\n";
			code += " <param name=\"ToolbarEnabled\" value=\"" + (this.ToolBarEnabled ? "True" : "False") + "\">\n";

			code += " <param name=\"Enabled\" value=\"" + (this.Enabled ? "True" : "False") + "\">\n";
			// A browser that does not run the plugin shows the object tag's content instead.
			code += this.ActiveXNotSupportedText + "\n";
			code += "</object>\n";

			// base.Render is not called, so this string is the control's only output.
			writer.Write(code);


		}
	}
}
