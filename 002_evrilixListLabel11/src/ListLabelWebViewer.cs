/*
 * An ASP.NET server control that renders an HTML object tag embedding an ActiveX viewer for a List
 * & Label file. Every setting lives in ViewState under its own key. The constructor seeds
 * defaults, the properties read and write those same keys, and Render concatenates the current
 * values into the markup in a single pass.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// Server control for viewing a List &amp; Label file.
	/// </summary>
	[DefaultProperty("FileURL"), ToolboxData("<{0}:ListLabelWebViewer runat=server></{0}:ListLabelWebViewer>")]
	public class ListLabelWebViewer : System.Web.UI.WebControls.WebControl
	{
		/// <summary>
		/// Defaults are seeded only while the IsInit key is absent. The Width, Height and
		/// ToolBarEnabled getters unbox their values, so they depend on these entries existing.
		/// </summary>
		public ListLabelWebViewer()
		{
			if(ViewState["IsInit"] == null)
			{
				ViewState["FileURL"] = "";
				ViewState["CabFileURL"] = "cmll11v.cab";
				ViewState["CabFileVersion"] = "11,0,0,0";
				ViewState["ActiveXNotSupportedText"] = "<p>ActiveX support disabled. Unable to show plugin...</p>";
				ViewState["ToolBarEnabled"] = true;
				// Casting the integer to Unit yields a pixel unit, which prints as "400px" when
				// rendered.
				ViewState["Width"] = (Unit)400;
				ViewState["Height"] = (Unit)300;
				ViewState["IsInit"] = true;
			}
		}
		
		[PersistenceMode(PersistenceMode.Attribute),Category("Viewer"),DefaultValue(""),Description("URL to a List & Label file (*.LL)")]
		public string FileURL
		{
			get{return ((string)ViewState["FileURL"]);}
			set{ViewState["FileURL"] = value;}
		}
		
		[PersistenceMode(PersistenceMode.Attribute),Description("URL to the Viewer CAB file"),Category("Viewer"),DefaultValue("cmll11v.cab")]
		public string CabFileURL
		{
			get{return ((string)ViewState["CabFileURL"]);}
			set{ViewState["CabFileURL"] = value;}
		}
		
		[PersistenceMode(PersistenceMode.Attribute),Description("Version of the Viewer CAB file"),Category("Viewer"),DefaultValue("11,0,0,0")]
		public string CabFileVersion
		{
			get{return ((string)ViewState["CabFileVersion"]);}
			set{ViewState["CabFileVersion"] = value;}
		}

		[PersistenceMode(PersistenceMode.Attribute),Description("Text showed in the browser if ActiveX support is disabled"),Category("Viewer"),DefaultValue("<p>ActiveX support disabled. Unable to show plugin...</p>")]
		public string ActiveXNotSupportedText
		{
			get{return ((string)ViewState["ActiveXNotSupportedText"]);}
			set{ViewState["ActiveXNotSupportedText"] = value;}
		}
		/// <summary>
		/// Width is overridden so that it uses its own ViewState key, which the constructor seeds
		/// with the 400 default.
		/// </summary>
		[PersistenceMode(PersistenceMode.Attribute),Category("Appearance"),DefaultValue("400")]
		public override Unit Width
		{
			get{return ((Unit)ViewState["Width"]);}
			set{ViewState["Width"] = value;}
		}
		
		[Category("Appearance"),PersistenceMode(PersistenceMode.Attribute),DefaultValue("300")]
		public override Unit Height
		{
			get{return ((Unit)ViewState["Height"]);}
			set{ViewState["Height"] = value;}
		}
		
		[Category("Appearance"),PersistenceMode(PersistenceMode.Attribute),DefaultValue(true)]
		public bool ToolBarEnabled
		{
			get{return ((bool)ViewState["ToolBarEnabled"]);}
			set{ViewState["ToolBarEnabled"] = value;}
		}

		
		protected override void Render(HtmlTextWriter writer)
		{
			string s="";
	
			s +=	"<object \n";
			s +=	" id=\"" + ID + "\"\n";
			s +=	" name=\"" + ID + "\"\n";
			s +=	" classid=\"CLSID:28EBE213-E7C7-11D0-B183-0040E994B582\"\n";
			// With the defaults this produces codebase="cmll11v.cab#version=11,0,0,0".
			s +=	" codebase=\"" + this.CabFileURL + "#version=" + this.CabFileVersion + "\"\n";
			s +=	" border=\"" + BorderWidth + "\"\n";
			// Width and Height are written through Unit's string form, so the defaults become
			// width="400px" and height="300px".
			s +=	" width=\"" + Width + "\"\n";
			s +=	" height=\"" + Height + "\"\n";
			s +=	" class=\"" + CssClass + "\"\n";
			s +=	">\n";
			s +=	"\n";
			s +=	" <param name=\"FileURL\" value=\"" + FileURL + "\">\n";
			s +=	" <param name=\"ShowExitButton\" value=\"False\">\n";
			// Both booleans become the literal text "True" or "False", as in the fixed
			// ShowExitButton parameter.
			s +=	" <param name=\"ToolbarEnabled\" value=\"" +  ((this.ToolBarEnabled)?"True":"False") + "\">\n";
			s +=	" <param name=\"Enabled\" value=\"" +  ((this.Enabled)?"True":"False") + "\">\n";
			// A browser that does not run the plugin shows the object tag's content instead.
			s +=	this.ActiveXNotSupportedText + "\n";
			s +=	"</object>\n";
	
			// The markup is built entirely in the string and written in one call.
			writer.Write(s);
		}
	}
}
