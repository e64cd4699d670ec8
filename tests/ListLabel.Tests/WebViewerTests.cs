/*
 * These tests render a ListLabelWebViewer to a string and compare the object markup literally,
 * down to spaces and newlines. So any change to the writer's layout breaks them even if the HTML
 * stays equivalent.
 */
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>ListLabelWebViewer renders its properties as the viewer plugin's object markup.</summary>
	public class WebViewerTests
	{
		private static string Render(ListLabelWebViewer viewer)
		{
			StringWriter text = new StringWriter();
			// RenderControl writes the markup straight to the HtmlTextWriter, so no page or
			// request is needed.
			viewer.RenderControl(new HtmlTextWriter(text));
			return text.ToString();
		}

		[Fact]
		public void RendersObjectMarkupFromProperties()
		{
			ListLabelWebViewer viewer = new ListLabelWebViewer();
			viewer.ID = "report";
			viewer.FileURL = "http://host/reports/sales.ll";
			viewer.CabFileURL = "http://host/viewer.cab";
			viewer.CabFileVersion = "11,2,0,0";
			viewer.Width = Unit.Pixel(640);
			viewer.Height = Unit.Percentage(50);
			viewer.CssClass = "pv";
			viewer.ToolBarEnabled = false;
			viewer.Enabled = false;

			string html = Render(viewer);

			// ID is written as both the id and the name attribute.
			Assert.StartsWith("<object \n id=\"report\"\n name=\"report\"\n", html);
			// The codebase is CabFileURL and CabFileVersion joined by "#version=".
			Assert.Contains(" codebase=\"http://host/viewer.cab#version=11,2,0,0\"\n", html);
			// Width and Height keep their units, so 640px and 50%. CssClass becomes the class
			// attribute.
			Assert.Contains(" width=\"640px\"\n height=\"50%\"\n class=\"pv\"\n>\n", html);
			Assert.Contains(" <param name=\"FileURL\" value=\"http://host/reports/sales.ll\">\n", html);
			Assert.Contains(" <param name=\"ShowExitButton\" value=\"False\">\n", html);
			Assert.Contains(" <param name=\"ToolbarEnabled\" value=\"False\">\n", html);
			Assert.Contains(" <param name=\"Enabled\" value=\"False\">\n", html);
			Assert.EndsWith("</object>\n", html);

			viewer.ActiveXNotSupportedText = "<p>No plugin.</p>";
			// ActiveXNotSupportedText is inserted as-is on its own line just before the closing
			// tag.
			Assert.EndsWith(" <param name=\"Enabled\" value=\"False\">\n<p>No plugin.</p>\n</object>\n", Render(viewer));
		}

		[Fact]
		public void DefaultsGiveDefaultCabSizeAndEnabledToolbar()
		{
			string html = Render(new ListLabelWebViewer());

			// Without properties set, the defaults fill the codebase and a 400 by 300 pixel size,
			// FileURL is empty, and both flags are True.
			Assert.Contains(" codebase=\"cmll11v.cab#version=11,0,0,0\"\n", html);
			Assert.Contains(" width=\"400px\"\n height=\"300px\"\n", html);
			Assert.Contains(" <param name=\"FileURL\" value=\"\">\n", html);
			Assert.Contains(" <param name=\"ToolbarEnabled\" value=\"True\">\n", html);
			Assert.Contains(" <param name=\"Enabled\" value=\"True\">\n", html);
			Assert.EndsWith("\n<p>ActiveX support disabled. Unable to show plugin...</p>\n</object>\n", html);
		}
	}
}
