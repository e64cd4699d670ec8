/*
 * Checks the round trip between Design and Print. Design writes the defined variable and field
 * names into a list project, the test edits that file as a user would, and the print then uses
 * only what the edited layout still holds. It also checks that Design is refused, and writes no
 * file, while HttpContext.Current is set.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>Design writes the layout a later print reads back.</summary>
	public class DesignTests : TempDirTest
	{
		/// <summary>
		/// The callback gets both the instance and the event args, so a test can add fields in
		/// every pass and, in the print pass, query field usage and end the records.
		/// </summary>
		private ListLabel Define(Action<ListLabel, DefineElementsEventArgs> fields)
		{
			ListLabel ll = new ListLabel();
			ll.DefineVariables += (s, e) => ll.Variables.Add("Title", "T");
			ll.DefineFields += (s, e) => fields(ll, e);
			return ll;
		}

		[Fact]
		public void DesignWritesTheDefinedNamesAndPrintUsesOnlyTheEditedLayout()
		{
			string project = PathOf("edit.lst");
			// Each flag starts at the opposite of its expected value, so the assertions pass only
			// if the print-time handler really ran and overwrote them.
			bool bUsed = true, aUsed = false, prefixUsed = false, otherPrefixUsed = true;
			using (ListLabel ll = Define((l, e) =>
			{
				l.Fields.Add("A", 1);
				l.Fields.Add("B", 2);
				if (!e.IsDesignMode)
				{
					bUsed = l.Core.LlPrintIsFieldUsed("B");
					aUsed = l.Core.LlPrintIsFieldUsed("A");
					prefixUsed = l.Core.LlPrintIsFieldUsed("A*");
					otherPrefixUsed = l.Core.LlPrintIsFieldUsed("Z*");
					// Ending on the first print-pass call makes exactly one record print.
					e.IsLastRecord = true;
				}
			}))
			{
				ll.Design(LlProject.List, project);
				Assert.Equal("#LLSTUB-PROJECT 1\nType=List\nTitle=Designer\nRecordsPerPage=10\n[Page]\nTitle\n[Row]\nA\nB\n",
					File.ReadAllText(project));

				// the user removes B from the table row, as in a designer
				File.WriteAllLines(project, File.ReadAllLines(project).Where(l => l != "B"));
				// After B is removed, the used identifiers are the variable Title and the field A.
				// That is why "A*" counts as used and "Z*" does not.
				Assert.Equal(new[] { "Title", "A" }, ll.Core.LlGetUsedIdentifiers(project).Cast<string>());
				string file = Printed.PrintToFile(ll, LlProject.List, project);

				Assert.Equal(new[] { "Record A=1" }, Printed.Lines(file, "Record "));
				Assert.True(aUsed && prefixUsed);
				Assert.False(bUsed || otherPrefixUsed);
				// a design of the existing layout keeps the user's lines
				ll.Design(LlProject.List, project);
				Assert.DoesNotContain("B", File.ReadAllLines(project));
			}
		}

		[Fact]
		public void DesignInAWebApplicationIsRefused()
		{
			using (ListLabel ll = new ListLabel())
			{
				// A non-null HttpContext.Current makes the design count as running in a web
				// application. The finally block clears it so that later tests in the same process
				// are unaffected.
				HttpContext.Current = new HttpContext(new HttpRequest("", "http://host/", ""), new HttpResponse(TextWriter.Null));
				try
				{
					Assert.Throws<LL_NoWebDesigner_Exception>(() => ll.Design(LlProject.List, PathOf("web.lst")));
				}
				finally
				{
					HttpContext.Current = null;
				}
				Assert.False(File.Exists(PathOf("web.lst")));
			}
		}
	}
}
