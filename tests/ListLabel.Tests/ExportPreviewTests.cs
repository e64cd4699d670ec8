/*
 * Prints a list project to different destinations and checks where the output lands and what is
 * cleaned up afterwards. The destinations are a text export, the engine preview, a
 * ListLabelPreviewControl and a PrintPreviewControl. Designed gives each ListLabel a field handler
 * and designs the project once. Each print then goes through PrintTo, which passes the test
 * directory as the temp path for preview files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>Where a print goes: export options, the engine preview and the preview controls.</summary>
	public class ExportPreviewTests : TempDirTest
	{
		private ListLabel Designed(string project, int records)
		{
			ListLabel ll = new ListLabel();
			int n = 0;
			ll.DefineFields += (s, e) =>
			{
				if (e.IsDesignMode)
					n = 0;	// each print starts with a design-mode definition
				ll.Fields.Add("No", n);
				if (!e.IsDesignMode)
					e.IsLastRecord = ++n >= records;
			};
			ll.Design(LlProject.List, project);
			return ll;
		}

		private void PrintTo(ListLabel ll, string project, LlPrintMode mode)
		{
			// The last argument puts preview files into Dir, which is why the tests look for p.ll
			// and c.ll there.
			ll.Print(null, LlProject.List, project, false, mode, LlBoxType.None, IntPtr.Zero, "", false, Dir);
		}

		[Fact]
		public void ExportOptionsReachTheEngineAndTheOutputLandsInTheNamedFile()
		{
			string project = PathOf("sales.lst");
			Directory.CreateDirectory(PathOf("exports"));
			using (ListLabel ll = Designed(project, 1))
			{
				ll.ExportOptions["Export.Target"] = "TXT";
				ll.ExportOptions["Export.Path"] = PathOf("exports");
				ll.ExportOptions["Export.File"] = "sales.txt";
				ll.ExportOptions["Export.Quiet"] = "1";
				PrintTo(ll, project, LlPrintMode.Export);

				// After the print, the core still reports the export target and the Export.Quiet
				// option. The output is in exports/sales.txt, and no sales.ll preview file is left
				// behind.
				Assert.Equal("TXT", ll.Core.LlPrintGetOptionString(LlPrintOptionString.Export));
				Assert.Equal("1", ll.Core.LlXGetParameter(LlExtensionType.Export, "TXT", "Export.Quiet"));
				Assert.Equal(new[] { "Record No=0" }, Printed.Lines(PathOf("exports/sales.txt"), "Record "));
				Assert.False(File.Exists(PathOf("sales.ll")));
			}
		}

		[Fact]
		public void PreviewShowsAndThenDeletesThePreviewFile()
		{
			string project = PathOf("p.lst");
			using (ListLabel ll = Designed(project, 2))
			{
				int pages = 0;
				// Each job-info notification records whether p.ll exists; once pages becomes 1 it
				// stays 1.
				ll.PrintJobInfo += (s, e) => pages = File.Exists(PathOf("p.ll")) ? 1 : pages;
				PrintTo(ll, project, LlPrintMode.Preview);

				Assert.Equal(1, pages);	// the preview file existed when the print ended
				Assert.False(File.Exists(PathOf("p.ll")));
				// With the preview file deleted, LlPreviewDisplay finds nothing to show and
				// throws.
				Assert.Throws<LL_No_PreviewFiles_Exception>(() => ll.Core.LlPreviewDisplay(project, Dir, IntPtr.Zero));
			}
		}

		[Fact]
		public void PreviewControlGetsThePreviewFileOfTheTempPath()
		{
			string project = PathOf("c.lst");
			using (ListLabel ll = Designed(project, 12))
			using (ListLabelPreviewControl control = new ListLabelPreviewControl())
			{
				ll.PreviewControl = control;
				PrintTo(ll, project, LlPrintMode.PreviewControl);

				Assert.Equal(PathOf("c.ll"), control.FileName);
				Assert.Equal(12, Printed.Lines(control.FileName, "Record ").Length);

				PrintPreviewControl ppc = new PrintPreviewControl();
				ll.PreviewControl = ppc;
				PrintTo(ll, project, LlPrintMode.PreviewControl);
				// The PrintPreviewControl gets a ListLabelDocument; the twelve records fill two
				// pages.
				Assert.Equal(2, ((ListLabelDocument)ppc.Document).PageCount);
			}
		}
	}
}
