using System;
using System.Data;
using System.IO;
using evrilix.ListLabel11;

namespace ArticleReport
{
	/// <summary>
	/// Uses the component as its users do: a DataTable as data source, Design to create the
	/// project, Print to an export file, then shows what was printed.
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			string folder = Path.GetFullPath(args.Length > 0 ? args[0] : "report");
			Directory.CreateDirectory(folder);
			string project = Path.Combine(folder, "articles.lst");
			string output = Path.Combine(folder, "articles.txt");

			DataTable articles = new DataTable("Articles");
			articles.Columns.Add("Number", typeof(int));
			articles.Columns.Add("Name", typeof(string));
			articles.Columns.Add("Price", typeof(double));
			articles.Rows.Add(1, "Pencil", 0.85);
			articles.Rows.Add(2, "Notebook", 2.4);
			articles.Rows.Add(3, "Stapler", 7.9);

			using (ListLabel ll = new ListLabel())
			{
				ll.DataSource = articles;
				ll.AutoShowSelectFile = false;
				ll.AutoShowPrintOptions = false;
				ll.Design(LlProject.List | LlProject.FileAlsoNew, project);
				Console.WriteLine("Project written: " + project);

				ll.ExportOptions.Add("Export.Target", "TXT");
				ll.ExportOptions.Add("Export.Path", folder);
				ll.ExportOptions.Add("Export.File", Path.GetFileName(output));
				ll.Print(LlProject.List, project, false, LlPrintMode.Export);
			}
			Console.WriteLine("Printed to: " + output);
			Console.Write(File.ReadAllText(output));
		}
	}
}
