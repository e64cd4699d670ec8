/*
 * Checks which ListLabel events the engine raises during print and design, and how the handlers'
 * answers shape the output. Designed wires a Title variable and a Name field numbered R0, R1 and
 * so on, designs n.lst, and appends extra lines after its last section, which the print evaluates
 * as row expressions. Printed.PrintToFile prints to a file that the tests read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>Engine notifications raised as ListLabel events during print and design.</summary>
	public class NotificationTests : TempDirTest
	{
		/// <summary>A list of Name fields "R0".., designed; extra layout row lines are appended as a user would.</summary>
		private string Designed(ListLabel ll, int records, params string[] rowLines)
		{
			string project = PathOf("n.lst");
			// n grows only in the print pass, so the design pass and the first printed record both
			// see R0.
			int n = 0;
			ll.DefineVariables += (s, e) => ll.Variables.Add("Title", "Größe");
			ll.DefineFields += (s, e) =>
			{
				ll.Fields.Add("Name", "R" + n);
				if (!e.IsDesignMode)
					e.IsLastRecord = ++n >= records;
			};
			ll.Design(LlProject.List, project);
			File.AppendAllLines(project, rowLines);
			return project;
		}

		[Fact]
		public void PrintRaisesJobInfoAndInfoMeterAndAsksForExternal()
		{
			using (ListLabel ll = new ListLabel())
			{
				string project = Designed(ll, 2, "External$(Name)");
				List<string> jobs = new List<string>();
				int meters = 0;
				ll.PrintJobInfo += (s, e) => jobs.Add(e.LlJobID + " " + e.JobStatus + " " + e.DeviceName);
				ll.InfoMeter += (s, e) => meters += e.ObjectCount > 0 ? 1 : 0;
				ll.Evaluate += (s, e) => e.NewValue = "<" + e.Contents + ">";

				string file = Printed.PrintToFile(ll, LlProject.List, project);

				// There are two job-info calls per print, each carrying the core handle as the job
				// ID and the text printer's device name. The status numbers are compared as the
				// events report them.
				Assert.Equal(new[] { ll.Core.Handle + " 8 Text Printer", ll.Core.Handle + " 128 Text Printer" }, jobs);
				// Only a lower bound is checked: at least three meter calls with a positive object
				// count.
				Assert.True(meters >= 3);
				Assert.Equal(new[] { "Record Name=R0\tExternal$(Name)=<R0>", "Record Name=R1\tExternal$(Name)=<R1>" }, Printed.Lines(file, "Record "));
			}
		}

		[Fact]
		public void ExpressionErrorReportsBrokenLayoutLines()
		{
			using (ListLabel ll = new ListLabel())
			{
				// "Bad(" fails to parse. "Größe" is the Title variable's value, not a name, so it
				// is an unknown identifier. Both cells print empty.
				string project = Designed(ll, 2, "Bad(", "Größe");
				List<string> errors = new List<string>();
				ll.ExpressionError += (s, e) => errors.Add(e.ErrorText);

				string file = Printed.PrintToFile(ll, LlProject.List, project);

				Assert.Equal(new[] { "Syntax error: expression expected", "Unknown identifier: Größe" }, errors);
				Assert.Equal("Record Name=R0\tBad(=\tGröße=", Printed.Lines(file, "Record ")[0]);
			}
		}

		[Fact]
		public void HostPrinterAnswerDecidesThePaperOfThePrint()
		{
			using (ListLabel ll = new ListLabel())
			{
				string project = Designed(ll, 12);
				List<int> calls = new List<int>();
				// UseHostprinter makes the print ask HostPrinter. Each handler adds its own number
				// to calls, so the list shows the order of events: the host printer once, create
				// and document once each, and then the page event once for each of the two pages.
				ll.UseHostprinter = true;
				ll.HostPrinter += (s, e) =>
				{
					calls.Add(40);
					e.Orientation = 2;
					e.PaperFormat = 256;
					e.PaperSizeX = 1480;
					e.PaperSizeY = 2100;
				};
				ll.ChangeDCPropertiesCreate += (s, e) => calls.Add(52);
				ll.ChangeDCPropertiesDoc += (s, e) => calls.Add(53);
				ll.ChangeDCPropertiesPage += (s, e) => calls.Add(54);

				string file = Printed.PrintToFile(ll, LlProject.List, project);

				Assert.Equal(new[] { 40, 52, 53, 54, 54 }, calls);
				// The paper answers from the handler appear in the printed file, with the size
				// written as width x height.
				Assert.Contains("Orientation=2\nPaperFormat=256\nPaperSize=1480x2100\n", File.ReadAllText(file));
			}
		}

		[Fact]
		public void DesignRaisesMenusHelpAndPutsTheHelpTextsIntoTheProject()
		{
			using (ListLabel ll = new ListLabel())
			{
				List<string> seen = new List<string>();
				ll.EnableMenu += (s, e) => seen.Add("enable " + (e.Handle == (IntPtr)ll.Core.Handle));
				ll.ModifyMenu += (s, e) => seen.Add("modify " + (e.Handle == (IntPtr)ll.Core.Handle));
				ll.ShowHelp += (s, e) => seen.Add("help " + e.HelpType + " " + e.ContextId);
				// An empty help text for Name leaves it without a Help line, so only Title gets
				// one.
				ll.VariableHelpText += (s, e) => e.HelpText = e.Name == "Name" ? "" : "Über " + e.Name;

				string project = Designed(ll, 1);

				Assert.Equal(new[] { "enable True", "modify True", "help ShowContextHelp 2" }, seen);
				Assert.Equal(new[] { "Help Title=Über Title" }, Printed.Lines(project, "Help "));
			}
		}
	}
}
