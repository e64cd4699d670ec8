/*
 * Registers a designer function, MyFunc, that multiplies its two parameters. The test designs a
 * list bound to an Articles table, replaces the price row line with a call to MyFunc, and prints
 * to a text export. It checks that Design writes the function's declaration into the project. It
 * also checks that each printed record shows the function's result, or an empty cell plus an
 * ExpressionError when a CheckFunctionSyntax handler rejects the parameters.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>Designer functions: listed in the project at design, run by a layout expression at print.</summary>
	public class DesignerFunctionTests : TempDirTest
	{
		/// <summary>A list bound to Articles (Name, Price) with the prices given; no dialogs.</summary>
		internal static ListLabel NewArticleList(params double[] prices)
		{
			DataTable articles = new DataTable("Articles");
			articles.Columns.Add("Name", typeof(string));
			articles.Columns.Add("Price", typeof(double));
			// Rows are named "Article 1", "Article 2" and so on, counting from one, and carry the
			// given prices in order.
			for (int i = 0; i < prices.Length; i++)
				articles.Rows.Add("Article " + (i + 1), prices[i]);
			ListLabel ll = new ListLabel();
			ll.DataSource = articles;
			ll.AutoShowSelectFile = false;
			ll.AutoShowPrintOptions = false;
			return ll;
		}

		/// <summary>MyFunc(a, b) = a * b, two parameters, group Math.</summary>
		private static DesignerFunction NewMultiply()
		{
			DesignerFunction f = new DesignerFunction();
			f.FunctionName = "MyFunc";
			f.Description = "Multiplies two numbers";
			f.GroupName = "Math";
			f.MinimalParameters = 2;
			f.MaximumParameters = 2;
			f.ResultType = LlParamType.Double;
			f.EvaluateFunction += (s, e) => e.ResultValue = Convert.ToDouble(e.Parameter1) * Convert.ToDouble(e.Parameter2);
			return f;
		}

		/// <summary>Designs, replaces the row line Articles.Price with rowLine as a user would, prints to
		/// a text export; returns the printed record lines.</summary>
		private string[] DesignEditPrint(ListLabel ll, string rowLine)
		{
			string project = PathOf("articles.lst");
			ll.Design(LlProject.List, project);
			// The match includes the surrounding newlines, so only a row line that is exactly
			// Articles.Price is replaced.
			File.WriteAllText(project, File.ReadAllText(project).Replace("\nArticles.Price\n", "\n" + rowLine + "\n"));
			// The TXT export writes to out.txt in the test directory, and the helper reads the
			// record lines back from that file.
			ll.ExportOptions.Add("Export.Target", "TXT");
			ll.ExportOptions.Add("Export.Path", Dir);
			ll.ExportOptions.Add("Export.File", "out.txt");
			ll.Print(LlProject.List, project, false, LlPrintMode.Export);
			return File.ReadAllLines(PathOf("out.txt")).Where(l => l.StartsWith("Record ")).ToArray();
		}

		[Fact]
		public void DesignListsTheFunctionAndPrintShowsItsResultPerRecord()
		{
			using (ListLabel ll = NewArticleList(1.5, 4.25))
			{
				ll.DesignerFunctions.Add(NewMultiply());
				string[] records = DesignEditPrint(ll, "MyFunc(Articles.Price, 2)");

				// The declaration line carries the parameter range, group and visibility, and a
				// Descr that starts with the call signature and ends with the description after an
				// escaped tab.
				Assert.Contains(File.ReadAllLines(PathOf("articles.lst")),
					l => l.StartsWith("Function MyFunc\tParams=2-2\tGroups=Math\tVisible=1\tDescr=MyFunc(") && l.EndsWith("\\tMultiplies two numbers"));
				Assert.Equal(new[]
				{
					"Record Articles.Name=Article 1\tMyFunc(Articles.Price, 2)=3",
					"Record Articles.Name=Article 2\tMyFunc(Articles.Price, 2)=8.5",
				}, records);
			}
		}

		[Fact]
		public void SyntaxCheckErrorReachesExpressionErrorAndLeavesTheValueEmpty()
		{
			using (ListLabel ll = NewArticleList(1.5, 400))
			{
				DesignerFunction f = NewMultiply();
				f.CheckFunctionSyntax += (s, e) =>
				{
					// The check receives the actual parameter of each evaluation: 1.5 passes,
					// while 400 exceeds 100 and marks that call invalid.
					if (Convert.ToDouble(e.Parameter1) > 100)
					{
						e.IsValid = false;
						e.ErrorText = "MyFunc: price too high";
					}
				};
				ll.DesignerFunctions.Add(f);
				string errors = "";
				ll.ExpressionError += (s, e) => errors += e.ErrorText + ";";
				string[] records = DesignEditPrint(ll, "MyFunc(Articles.Price, 2)");

				// Only the second record raises an error, so the text appears once. That record's
				// cell prints empty, while the first still shows 3.
				Assert.Equal("MyFunc: price too high;", errors);
				Assert.Equal("Record Articles.Name=Article 1\tMyFunc(Articles.Price, 2)=3", records[0]);
				Assert.Equal("Record Articles.Name=Article 2\tMyFunc(Articles.Price, 2)=", records[1]);
			}
		}
	}
}
