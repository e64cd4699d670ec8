/*
 * These tests exercise LlCore's preview storage calls on two kinds of file: ones printed for real
 * through PrintPreviewFile, and ones written by hand with WriteStorage. Each test opens a storage
 * to get an integer handle, passes it to every later call, and closes it. A third open argument of
 * true makes the storage read-only, and a fourth of true shows all jobs as one. Page indices start
 * at 0 and job numbers at 1. Changes made through a writable handle show up in the file at once.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>The preview storage calls (LlCore.LlStgsys*), PreviewFile and ListLabelDocument.</summary>
	public class StorageTests : TempDirTest
	{
		/// <summary>Prints a list of 'rows' records (10 per page) to the preview file of project name; returns its path.</summary>
		internal static string PrintPreviewFile(string dir, string name, int rows)
		{
			DataTable table = new DataTable("Items");
			table.Columns.Add("Name", typeof(string));
			// With 10 records per page, 25 rows give three pages of 10, 10 and 5.
			for (int i = 1; i <= rows; i++)
				table.Rows.Add("Item " + i);
			string project = Path.Combine(dir, name + ".lst");
			using (ListLabel ll = new ListLabel())
			{
				ll.DataSource = table;
				// With the file and print option dialogs turned off, Print runs without user
				// input.
				ll.AutoShowSelectFile = false;
				ll.AutoShowPrintOptions = false;
				ll.Design(LlProject.List, project);
				ll.PreviewControl = new ListLabelDocument();
				// Printing in PreviewControl mode with dir as the last argument writes name.ll
				// there, which is the path returned below.
				ll.Print(null, LlProject.List, project, false, LlPrintMode.PreviewControl, LlBoxType.None, IntPtr.Zero, "", false, dir);
				((ListLabelDocument)ll.PreviewControl).Dispose();
			}
			return Path.Combine(dir, name + ".ll");
		}

		/// <summary>Writes a storage file by hand in the stand-in's format: one job, the given pages.</summary>
		internal static string WriteStorage(string path, string project, string printer, int pages)
		{
			// A header line, then one [Job] section holding Project and Printer, then for each
			// page a "[Page p]" section with a "Var Page=p" line. With pages 2 that is sections
			// [Page 1] and [Page 2].
			string text = "#LLSTUB-STORAGE 1\n[Job]\nProject=" + project + "\nPrinter=" + printer + "\n";
			for (int p = 1; p <= pages; p++)
				text += "[Page " + p + "]\nVar Page=" + p + "\n";
			File.WriteAllText(path, text);
			return path;
		}

		[Fact]
		public void PrintedPreviewFileGivesPageCountAndPageOptions()
		{
			string file = PrintPreviewFile(Dir, "sales", 25);

			using (LlCore core = new LlCore())
			{
				int stg = core.LlStgsysStorageOpen(file, Dir, true, false);
				Assert.Equal(1, core.LlStgsysGetJobCount(stg));
				Assert.Equal(3, core.LlStgsysGetPageCount(stg));
				// Page index 1 is the second page, so its PageNumber option is 2.
				Assert.Equal(2, core.LlStgsysGetPageOptionValue(stg, 1, LlStgsysOption.PageNumber));
				Assert.EndsWith("sales.lst", core.LlStgsysGetPageOptionString(stg, 0, LlStgsysOption.ProjectName));
				Assert.NotEqual("", core.LlStgsysGetPageOptionString(stg, 0, LlStgsysOption.PrinterName));
				core.LlStgsysStorageClose(stg);
			}
		}

		[Fact]
		public void AppendAddsTheOtherStoragesJobs()
		{
			string first = WriteStorage(PathOf("a.ll"), "a.lst", "P1", 2);
			string second = WriteStorage(PathOf("b.ll"), "b.lst", "P2", 3);

			using (LlCore core = new LlCore())
			{
				int a = core.LlStgsysStorageOpen(first, Dir, false, false);
				int b = core.LlStgsysStorageOpen(second, Dir, true, false);
				// Appending needs the target opened writable. The source's job becomes job 2 of a,
				// and SetJob(a, 2) then points the page calls at b's three pages.
				core.LlStgsysAppend(a, b);
				Assert.Equal(2, core.LlStgsysGetJobCount(a));
				core.LlStgsysSetJob(a, 2);
				Assert.Equal(3, core.LlStgsysGetPageCount(a));
				Assert.Equal("b.lst", core.LlStgsysGetPageOptionString(a, 0, LlStgsysOption.ProjectName));
				core.LlStgsysStorageClose(a);
				core.LlStgsysStorageClose(b);

				// Reopening with the fourth argument true merges the two jobs into one job of 2 +
				// 3 = 5 pages. It also shows that Append changed the file itself.
				int all = core.LlStgsysStorageOpen(first, Dir, true, true);
				Assert.Equal(1, core.LlStgsysGetJobCount(all));
				Assert.Equal(5, core.LlStgsysGetPageCount(all));
				core.LlStgsysStorageClose(all);
			}
		}

		[Fact]
		public void ConvertAndStoragePrintWriteTextCopiesOfThePages()
		{
			string file = WriteStorage(PathOf("r.ll"), "r.lst", "P1", 3);
			string copy = PathOf("copy.txt");

			using (LlCore core = new LlCore())
			{
				int stg = core.LlStgsysStorageOpen(file, Dir, true, false);
				// The TXT conversion gives a copy with exactly the storage file's text, as the
				// assertion below checks.
				core.LlStgsysConvert(stg, copy, "TXT");
				core.LlStgsysStorageClose(stg);
				// Printing by file name writes r.print.txt next to it. Page indices 0 to 0 with
				// one copy print only [Page 1], on the printer named here rather than P1.
				core.LlStgsysStoragePrint(file, Dir, "Other", "", 0, 0, 1, LlStgsysPrintFlag.Empty, "", IntPtr.Zero);
			}

			Assert.Equal(File.ReadAllText(file), File.ReadAllText(copy));
			string[] printed = File.ReadAllLines(PathOf("r.print.txt"));
			Assert.Contains("Printer=Other", printed);
			Assert.Equal(new[] { "[Page 1]" }, printed.Where(l => l.StartsWith("[Page")).ToArray());
		}

		[Fact]
		public void PrintHonoursRangeCopiesAndPrinter()
		{
			string file = WriteStorage(PathOf("r.ll"), "r.lst", "P1", 3);

			using (LlCore core = new LlCore())
			{
				int stg = core.LlStgsysStorageOpen(file, Dir, true, false);
				// Indices 1 to 2 select pages 2 and 3. Two copies with StackedCopies repeat each
				// page directly, giving 2, 2, 3, 3.
				core.LlStgsysPrint(stg, "Laser", "", 1, 2, 2, LlStgsysPrintFlag.StackedCopies, "", IntPtr.Zero);
				core.LlStgsysStorageClose(stg);
			}

			string[] printed = File.ReadAllLines(PathOf("r.print.txt"));
			Assert.Contains("Printer=Laser", printed);
			Assert.Equal(new[] { "[Page 2]", "[Page 2]", "[Page 3]", "[Page 3]" }, printed.Where(l => l.StartsWith("[Page")).ToArray());
		}

		[Fact]
		public void DeletePageJobAndFilesChangeTheFile()
		{
			string file = WriteStorage(PathOf("r.ll"), "r.lst", "P1", 3);
			WriteStorage(PathOf("s.ll"), "s.lst", "P1", 1);

			using (LlCore core = new LlCore())
			{
				int stg = core.LlStgsysStorageOpen(file, Dir, false, false);
				int other = core.LlStgsysStorageOpen(PathOf("s.ll"), Dir, true, false);
				// Appended as job 2, which the DeleteJob call below removes again.
				core.LlStgsysAppend(stg, other);
				core.LlStgsysStorageClose(other);
				// Deleting index 0 removes [Page 1], so index 0 now means [Page 2], the page that
				// receives the user value.
				core.LlStgsysDeletePage(stg, 0);
				core.LlStgsysDeleteJob(stg, 2);
				core.LlStgsysSetPageOptionString(stg, 0, LlStgsysOption.UserValue, "checked");
				Assert.Equal(new[] { "[Job]", "[Page 2]", "[Page 3]" }, File.ReadAllLines(file).Where(l => l.StartsWith("[")).ToArray());
				Assert.Contains("UserValue=checked", File.ReadAllLines(file));
				Assert.Equal("checked", core.LlStgsysGetPageOptionString(stg, 0, LlStgsysOption.UserValue));

				// DeleteFiles removes the file while the handle is still open. Close is still
				// called afterwards.
				core.LlStgsysDeleteFiles(stg);
				Assert.False(File.Exists(file));
				core.LlStgsysStorageClose(stg);
			}
		}

		[Fact]
		public void ListLabelDocumentPagesThroughThePreviewFile()
		{
			string file = PrintPreviewFile(Dir, "sales", 25);

			using (ListLabelDocument document = new ListLabelDocument(new PreviewFile(file, true)))
			{
				// What a PrintPreviewControl does with its document: print it through a preview controller.
				PreviewPrintController preview = new PreviewPrintController();
				document.PrintController = preview;
				// Printing twice gives three preview pages both times, so each print starts again
				// from the first page of the preview file.
				document.Print();
				Assert.Equal(3, preview.GetPreviewPageInfo().Length);
				document.Print();
				Assert.Equal(3, preview.GetPreviewPageInfo().Length);
			}
		}

		[Fact]
		public void FileThatIsNoStorageIsRefused()
		{
			// Without the storage header line, both LlStgsysStorageOpen and the PreviewFile
			// constructor refuse the file with the same exception.
			File.WriteAllText(PathOf("x.ll"), "not a preview file\n");

			using (LlCore core = new LlCore())
			{
				Assert.Throws<LLSTG_NoStorage_Exception>(() => core.LlStgsysStorageOpen(PathOf("x.ll"), Dir, true, false));
				Assert.Throws<LLSTG_NoStorage_Exception>(() => new PreviewFile(PathOf("x.ll"), true));
			}
		}

		[Fact]
		public void ReadOnlyStorageRefusesChanges()
		{
			string file = WriteStorage(PathOf("r.ll"), "r.lst", "P1", 2);
			string before = File.ReadAllText(file);

			using (LlCore core = new LlCore())
			{
				int stg = core.LlStgsysStorageOpen(file, Dir, true, false);
				// Both refused changes leave the file byte-for-byte unchanged, and the error code
				// stays readable on the handle.
				Assert.Throws<LLSTG_AccessDenied_Exception>(() => core.LlStgsysSetPageOptionString(stg, 0, LlStgsysOption.UserValue, "x"));
				Assert.Throws<LLSTG_AccessDenied_Exception>(() => core.LlStgsysDeletePage(stg, 0));
				Assert.Equal(-1008, core.LlStgsysGetLastError(stg));
				core.LlStgsysStorageClose(stg);
			}
			Assert.Equal(before, File.ReadAllText(file));
		}
	}
}
