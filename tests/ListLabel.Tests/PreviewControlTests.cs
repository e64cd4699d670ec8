/*
 * Drives a ListLabelPreviewControl, with its window handle created, over preview files written by
 * StorageTests helpers. It covers paging and PageChanged, zoom and option strings, toolbar button
 * states, SaveAs and printing with ButtonPress, and the DeleteFile close mode. Page counts are
 * taken by counting "[Page " lines in the storage text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>ListLabelPreviewControl against the stand-in's viewer (runs under Xvfb).</summary>
	public class PreviewControlTests : TempDirTest
	{
		private static ListLabelPreviewControl NewControl()
		{
			ListLabelPreviewControl control = new ListLabelPreviewControl();
			// The assertion fails the test at this point if the handle could not be created.
			control.CreateControl();
			Assert.True(control.IsHandleCreated);
			return control;
		}

		private static int PageCountOf(string storage)
		{
			return File.ReadAllLines(storage).Count(l => l.StartsWith("[Page "));
		}

		[Fact]
		public void PagesThroughAPrintedPreviewFile()
		{
			// 25 records give three pages, indexed 0 to 2.
			string file = StorageTests.PrintPreviewFile(Dir, "sales", 25);
			List<int> changes = new List<int>();

			using (ListLabelPreviewControl control = NewControl())
			{
				control.PageChanged += (sender, e) => changes.Add(e.NewIndex);
				control.FileName = file;
				Assert.Equal(3, control.PageCount);
				Assert.Equal(0, control.CurrentPage);
				control.GotoNext();
				control.GotoLast();
				Assert.Equal(2, control.CurrentPage);
				control.GotoPrevious();
				control.GotoFirst();
				control.CurrentPage = 2;
				// PageChanged reports each new index: next goes to 1, last to 2, previous to 1,
				// first to 0, and the set goes to 2.
				Assert.Equal(new[] { 1, 2, 1, 0, 2 }, changes);
			}
			// In the default close mode the file is left in place after Dispose.
			Assert.True(File.Exists(file));
		}

		[Fact]
		public void KeepsZoomAndOptionStrings()
		{
			using (ListLabelPreviewControl control = NewControl())
			{
				// ZoomTimes2 turns 150 into 300, ZoomRevert goes back to 150, and ZoomReset gives
				// 100.
				control.SetZoom(150);
				control.ZoomTimes2();
				Assert.Equal("300", control.GetOptionString("Zoom"));
				control.ZoomRevert();
				Assert.Equal("150", control.GetOptionString("Zoom"));
				control.ZoomReset();
				Assert.Equal("100", control.GetOptionString("Zoom"));

				// Any key can hold a value, and non-ASCII text comes back unchanged.
				control.SetOptionString("Hinweis", "Größe 5 €");
				Assert.Equal("Größe 5 €", control.GetOptionString("Hinweis"));
			}
		}

		[Fact]
		public void RefreshToolbarTakesTheButtonStates()
		{
			using (ListLabelPreviewControl control = NewControl())
			{
				control.ToolbarButtons.SaveAs = LlViewerButtonState.Disabled;
				control.ToolbarButtons.Exit = LlViewerButtonState.Hidden;
				control.RefreshToolbar();
				Assert.Equal((int)LlViewerButtonState.Disabled, control.GetActualButtonState(116));
				Assert.Equal((int)LlViewerButtonState.Hidden, control.GetActualButtonState(114));
				// An ID whose button was not set stays Enabled.
				Assert.Equal((int)LlViewerButtonState.Enabled, control.GetActualButtonState(100));
			}
		}

		[Fact]
		public void SaveAsAndPrintAllPagesWriteTheirCopies()
		{
			string file = StorageTests.WriteStorage(PathOf("r.ll"), "r.lst", "P1", 3);
			List<int> pressed = new List<int>();

			using (ListLabelPreviewControl control = NewControl())
			{
				control.ButtonPress += (sender, e) => pressed.Add(e.ButtonID);
				control.FileName = file;
				control.SaveAsFileName = PathOf("saved.txt");
				control.SaveAs();
				// Both actions raise ButtonPress in call order. Printing writes r.print.txt next
				// to the storage file, and both copies hold all three pages.
				control.PrintAllPages(false);
				Assert.True(control.CanClose());
			}

			Assert.Equal(new[] { 116, 113 }, pressed);
			Assert.Equal(3, PageCountOf(PathOf("saved.txt")));
			Assert.Equal(3, PageCountOf(PathOf("r.print.txt")));
		}

		[Fact]
		public void CancelledButtonWritesNothing()
		{
			string file = StorageTests.WriteStorage(PathOf("r.ll"), "r.lst", "P1", 3);

			using (ListLabelPreviewControl control = NewControl())
			{
				// Setting Ignore cancels both actions, so neither output file appears.
				control.ButtonPress += (sender, e) => e.Ignore = true;
				control.FileName = file;
				control.SaveAsFileName = PathOf("saved.txt");
				control.SaveAs();
				control.PrintCurrentPage(false);
			}

			Assert.False(File.Exists(PathOf("saved.txt")));
			Assert.False(File.Exists(PathOf("r.print.txt")));
		}

		[Fact]
		public void DeleteFileModeDeletesTheOldFileOnChangeAndDispose()
		{
			string first = StorageTests.WriteStorage(PathOf("a.ll"), "a.lst", "P1", 1);
			string second = StorageTests.WriteStorage(PathOf("b.ll"), "b.lst", "P1", 2);

			ListLabelPreviewControl control = NewControl();
			// In DeleteFile mode, naming a new file deletes the one shown before, and Dispose
			// deletes the current one.
			control.CloseMode = LlPreviewControlCloseMode.DeleteFile;
			control.FileName = first;
			control.FileName = second;
			Assert.False(File.Exists(first));
			Assert.Equal(2, control.PageCount);
			control.Dispose();
			Assert.False(File.Exists(second));
		}

		[Fact]
		public void DeleteFileModeKeepsTheFileItShows()
		{
			string file = StorageTests.WriteStorage(PathOf("a.ll"), "a.lst", "P1", 2);

			// the file is named before the window exists, then named again
			using (ListLabelPreviewControl control = new ListLabelPreviewControl())
			{
				control.CloseMode = LlPreviewControlCloseMode.DeleteFile;
				control.FileName = file;
				control.CreateControl();
				// Naming the same file again does not delete it while it is still the file shown;
				// it goes only on Dispose.
				control.FileName = file;
				Assert.Equal(2, control.PageCount);
				Assert.True(File.Exists(file));
			}
			Assert.False(File.Exists(file));
		}
	}
}
