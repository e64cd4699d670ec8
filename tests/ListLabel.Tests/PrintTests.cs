/*
 * These tests design a ListLabel project, print it, and read back the text export the print
 * writes. Data comes from DefineVariables and DefineFields handlers that close over a local record
 * counter. The handlers also run during Design, so they only advance the counter and set
 * IsLastRecord when IsDesignMode is false. Printed.PrintToFile points the Export.File option at
 * out.txt next to the project before calling Print. Printed.Lines then filters that file by line
 * prefix.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>Reads what a print wrote: the engine stand-in's text storage file.</summary>
	internal static class Printed
	{
		/// <summary>The lines of a storage (or project) file that start with prefix, e.g. "Record ".</summary>
		public static string[] Lines(string file, string prefix)
		{
			// Where keeps the file's line order, so callers can compare whole sequences of records
			// or pages, not just sets.
			return File.ReadAllLines(file).Where(l => l.StartsWith(prefix)).ToArray();
		}

		/// <summary>Prints projectFile to an export file (out.txt beside it) and returns that file.</summary>
		public static string PrintToFile(ListLabel ll, LlProject type, string projectFile)
		{
			string file = Path.Combine(Path.GetDirectoryName(projectFile), "out.txt");
			// The option has to be set before Print runs. Every project in the same folder exports
			// to the same out.txt, so a later print overwrites an earlier one.
			ll.ExportOptions["Export.File"] = file;
			ll.Print(type, projectFile);
			return file;
		}
	}

	/// <summary>Printing with data from the DefineVariables/DefineFields events.</summary>
	public class PrintTests : TempDirTest
	{
		/// <summary>A list of count records "N0".. with a title variable, designed and then printed.</summary>
		private string PrintList(int count)
		{
			string project = PathOf("list.lst");
			using (ListLabel ll = new ListLabel())
			{
				// The counter is shared by design and print. Design never advances it, so printing
				// starts at N0 without a reset.
				int n = 0;
				ll.DefineVariables += (s, e) => ll.Variables.Add("Title", "Stock");
				ll.DefineFields += (s, e) =>
				{
					// The value is taken before the increment, so call k yields N(k). With count
					// 12, the twelfth print call adds N11 and sets n to 12, which ends the list.
					ll.Fields.Add("Name", "N" + n);
					if (!e.IsDesignMode)
						e.IsLastRecord = ++n == count;
				};
				ll.Design(LlProject.List, project);
				return Printed.PrintToFile(ll, LlProject.List, project);
			}
		}

		[Fact]
		public void ListPrintsEveryRecordOnceAcrossPages()
		{
			string file = PrintList(12);

			// a page takes 10 records; the 11th is refused once (page full) and printed on page 2
			Assert.Equal(new[] { "[Page 1]", "[Page 2]" }, Printed.Lines(file, "[Page"));
			Assert.Equal(new[] { "Var Title=Stock", "Var Title=Stock" }, Printed.Lines(file, "Var "));
			Assert.Equal(Enumerable.Range(0, 12).Select(i => "Record Name=N" + i), Printed.Lines(file, "Record "));
			// From the "[Page 2]" line, index 1 is its Var line and index 2 is the first record.
			// N10, the eleventh record, is therefore the first record on page 2.
			Assert.Equal("Record Name=N10", File.ReadAllLines(file).SkipWhile(l => l != "[Page 2]").ElementAt(2));
		}

		[Theory]
		[InlineData(LlProject.Label)]
		[InlineData(LlProject.Card)]
		public void LabelAndCardProjectsPrintOneLabelPerRecord(LlProject type)
		{
			string project = PathOf("labels.lbl");
			using (ListLabel ll = new ListLabel())
			{
				int n = 0;
				// Label and card projects take each label's data from the variables event, so this
				// handler alone decides the record count: three calls, A0 to A2.
				ll.DefineVariables += (s, e) =>
				{
					ll.Variables.Add("Addressee", "A" + n);
					if (!e.IsDesignMode)
						e.IsLastRecord = ++n == 3;
				};
				ll.Design(type, project);
				// Resets the counter so the print starts at A0 whatever the design pass left in
				// it.
				n = 0;
				string file = Printed.PrintToFile(ll, type, project);

				Assert.Equal(new[] { "Label Addressee=A0", "Label Addressee=A1", "Label Addressee=A2" }, Printed.Lines(file, "Label "));
			}
		}

		[Fact]
		public void EachValueKindIsEncodedForTheEngine()
		{
			string project = PathOf("kinds.lst");
			using (ListLabel ll = new ListLabel())
			{
				bool printed = false;
				MemoryStream bmp = new MemoryStream();
				new Bitmap(2, 2).Save(bmp, System.Drawing.Imaging.ImageFormat.Bmp);
				// an embedded picture as a database keeps it: 78 bytes of header, then the bitmap
				byte[] photo = new byte[78].Concat(bmp.ToArray()).ToArray();
				System.Data.DataTable nulls = new System.Data.DataTable("T");
				nulls.Columns.Add("Null", typeof(int));
				nulls.Rows.Add(DBNull.Value);
				ll.DefineFields += (s, e) =>
				{
					ll.Fields.Add("Text", "a b");
					ll.Fields.Add("Number", 2.5);
					ll.Fields.Add("Flag", true);
					ll.Fields.Add("Day", new DateTime(2024, 3, 1, 6, 0, 0));
					ll.Fields.Add("Code", new LlBarcode("4006381333931", LlBarcodeType.EAN13));
					ll.Fields.Add("Logo", new Bitmap(2, 2));
					ll.Fields.Add("Photo", (object)photo);
					// Fields from a DataRow are named table.column, here T.Null. The DBNull value
					// comes out as an empty value, as the expected record line shows.
					ll.Fields.AddFromDataRow(nulls.Rows[0]);
					// The chained assignment keeps both flags false in design mode and sets both
					// true on the first print call. That gives exactly one record and runs the
					// field type check once.
					e.IsLastRecord = printed = !e.IsDesignMode;
					if (printed)
						Assert.Equal(LlFieldType.Barcode_EAN13, ll.Core.LlGetFieldType("Code"));
				};
				ll.Design(LlProject.List, project);
				string file = Printed.PrintToFile(ll, LlProject.List, project);
				ll.Fields.Clear();	// the bitmap handle is released through gdi32

				// One record line with tab-separated name=value pairs. The date is written as
				// yyyy-MM-dd HH:mm:ss, and both the Bitmap and the byte-array picture print as
				// [Drawing].
				Assert.Equal("Record Text=a b\tNumber=2.5\tFlag=True\tDay=2024-03-01 06:00:00\tCode=4006381333931\tLogo=[Drawing]\tPhoto=[Drawing]\tT.Null=",
					Printed.Lines(file, "Record ").Single());
			}
		}

		[Fact]
		public void BarcodeContentIsWellformedOnlyWhenAllOfItFitsTheType()
		{
			Assert.True(new LlBarcode("400638133393", LlBarcodeType.EAN13).IsWellformed());
			// Content counts as wellformed only if every character suits the type. The pipes and
			// the letter here fail it, even though the digits alone would fit.
			Assert.False(LlBarcode.IsWellformed("x12|34567|89012", LlBarcodeType.EAN13));
			Assert.False(LlBarcode.IsWellformed("123456789012345", LlBarcodeType.EAN14));
			Assert.True(LlBarcode.IsWellformed("0815", LlBarcodeType.MSI));
			Assert.False(LlBarcode.IsWellformed("A1B", LlBarcodeType.MSI));
			Assert.True(LlBarcode.IsWellformed("1234", LlBarcodeType.Code2of5_Interleaved));
			Assert.False(LlBarcode.IsWellformed("AB12", LlBarcodeType.Code2of5_Interleaved));
			// An odd number of digits is refused for interleaved 2 of 5, while the four digits
			// above pass.
			Assert.False(LlBarcode.IsWellformed("123", LlBarcodeType.Code2of5_Interleaved));
		}

		[Fact]
		public void ChartFieldsPrintEachDeclaredChartRow()
		{
			string project = PathOf("chart.lst");
			using (ListLabel ll = new ListLabel())
			{
				int n = 0;
				// Set before Design and Print, so the same DefineFields handler fills both Fields
				// and ChartFields for each record.
				ll.UseChartFields = true;
				ll.DefineFields += (s, e) =>
				{
					ll.Fields.Add("Month", n + 1);
					ll.ChartFields.Add("Sales", (n + 1) * 100);
					if (!e.IsDesignMode)
						e.IsLastRecord = ++n == 2;
				};
				ll.Design(LlProject.List, project);
				n = 0;
				string file = Printed.PrintToFile(ll, LlProject.List, project);

				// Each record's chart values print as their own Chart line, in record order,
				// alongside the Record lines.
				Assert.Equal(new[] { "Chart Sales=100", "Chart Sales=200" }, Printed.Lines(file, "Chart "));
				Assert.Equal(new[] { "Record Month=1", "Record Month=2" }, Printed.Lines(file, "Record "));
			}
		}

		[Fact]
		public void MissingProjectThrowsNoProject()
		{
			using (ListLabel ll = new ListLabel())
			{
				Assert.Throws<LL_No_Project_Exception>(() => ll.Print(LlProject.List, PathOf("none.lst")));
				// The failed Print must not leave the core in a printing state.
				Assert.False(ll.Core.IsPrinting);
			}
		}
	}
}
