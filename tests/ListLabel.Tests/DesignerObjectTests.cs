using System.IO;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>Designer objects: Design takes each object's name, description and options into the project.</summary>
	public class DesignerObjectTests : TempDirTest
	{
		private static DesignerObject NewObject(string name, string description)
		{
			DesignerObject o = new DesignerObject();
			o.ObjectName = name;
			o.Description = description;
			return o;
		}

		[Fact]
		public void DesignListsTheObjectWithItsDescriptionAndOptions()
		{
			string project = PathOf("articles.lst");
			using (ListLabel ll = DesignerFunctionTests.NewArticleList(1))
			{
				ll.DesignerObjects.Add(NewObject("Stamp", "A round stamp"));
				ll.Design(LlProject.List, project);
			}

			Assert.Contains("Object Stamp\tDescr=A round stamp\tProjects=Label,List,Card\tCatchWidth=0\tUsableInCell=1"
				+ "\tUsableAsObject=1\tPlacement=0\tIsChartingObject=0\tHelpID=0\tAutoSortAxis=0\tChangesDC=1\tWantsExportFormat=0",
				File.ReadAllLines(project));
		}

		[Fact]
		public void ObjectWithEmptyNameFailsAndIsNotListed()
		{
			string project = PathOf("articles.lst");
			using (ListLabel ll = DesignerFunctionTests.NewArticleList(1))
			{
				ll.DesignerObjects.Add(NewObject("", "Nameless"));
				ll.DesignerObjects.Add(NewObject("Stamp", "A round stamp"));
				ll.Design(LlProject.List, project);
			}

			string[] lines = File.ReadAllLines(project);
			// GetName throws NullReferenceException; the engine gets its HRESULT and skips the object
			Assert.Contains("ObjectError 1\tGetName failed: 0x80004003 (NullReferenceException)", lines);
			Assert.DoesNotContain(lines, l => l.Contains("Nameless"));
			Assert.Contains(lines, l => l.StartsWith("Object Stamp\t"));
		}
	}
}
