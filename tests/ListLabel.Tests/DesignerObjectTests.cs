/*
 * Registers designer objects and checks what Design writes for them into a list project, including
 * an error line when an object's name cannot be read. It also round-trips an object's
 * ObjectProperties through its ILLXObject GetParameters and SetParameters calls, using an
 * in-memory ILlStream, and checks which property values come back.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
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

			// The whole object line is compared: name, description and the default option values,
			// in a fixed order.
			Assert.Contains("Object Stamp\tDescr=A round stamp\tProjects=Label,List,Card\tCatchWidth=0\tUsableInCell=1"
				+ "\tUsableAsObject=1\tPlacement=0\tIsChartingObject=0\tHelpID=0\tAutoSortAxis=0\tChangesDC=1\tWantsExportFormat=0",
				File.ReadAllLines(project));
		}

		/// <summary>The engine's parameter stream, kept in memory.</summary>
		private sealed class ParameterStream : ILlStream
		{
			/// <summary>
			/// One MemoryStream holds all written bytes, and reads continue from its current
			/// position.
			/// </summary>
			private readonly MemoryStream m_Data = new MemoryStream();

			/// <summary>
			/// Only pcbRead bytes are copied, so a short read at the end of the data leaves the
			/// rest of the caller's buffer untouched.
			/// </summary>
			public void Read(IntPtr pv, int cb, out int pcbRead)
			{
				byte[] bytes = new byte[cb];
				pcbRead = m_Data.Read(bytes, 0, cb);
				Marshal.Copy(bytes, 0, pv, pcbRead);
			}

			/// <summary>
			/// Every write is reported as complete, with all cb bytes.
			/// </summary>
			public void Write(IntPtr pv, int cb, out int pcbWritten)
			{
				byte[] bytes = new byte[cb];
				Marshal.Copy(pv, bytes, 0, cb);
				m_Data.Write(bytes, 0, cb);
				pcbWritten = cb;
			}

			/// <summary>
			/// dwOrigin is cast straight to SeekOrigin, whose values 0, 1 and 2 are Begin, Current
			/// and End.
			/// </summary>
			public void Seek(long dlibMove, int dwOrigin, out long plibNewPosition)
			{
				plibNewPosition = m_Data.Seek(dlibMove, (SeekOrigin)dwOrigin);
			}
		}

		/// <summary>A value of the application's own type among the object properties.</summary>
		[Serializable]
		public class Stamp
		{
		}

		/// <summary>
		/// The saved object's parameters are written into a fresh stream and loaded into a new
		/// object with the same name and description. The stream is not rewound between the two
		/// calls.
		/// </summary>
		private static DesignerObject Reload(DesignerObject saved)
		{
			ParameterStream stream = new ParameterStream();
			((ILLXObject)saved).GetParameters(stream);
			DesignerObject loaded = NewObject("Stamp", "A round stamp");
			((ILLXObject)loaded).SetParameters(stream);
			return loaded;
		}

		[Fact]
		public void StoredParametersComeBackWhenTheyHoldPlainValuesOnly()
		{
			DesignerObject saved = NewObject("Stamp", "A round stamp");
			saved.ObjectProperties["Radius"] = 12;
			saved.ObjectProperties["Text"] = "Paid";
			saved.ObjectProperties["Day"] = new DateTime(2024, 3, 1);
			saved.ObjectProperties["Style"] = LlDialogMode.Win95;

			DesignerObject loaded = Reload(saved);
			// All four plain values come back: an int, a string, a DateTime and an enum. The date
			// is counted but its value is not compared.
			Assert.Equal(4, loaded.ObjectProperties.Count);
			Assert.Equal(12, loaded.ObjectProperties["Radius"]);
			Assert.Equal("Paid", loaded.ObjectProperties["Text"]);
			Assert.Equal(LlDialogMode.Win95, loaded.ObjectProperties["Style"]);

			// A value of the test's own Stamp type, even though it is marked serializable, makes
			// the reload return no properties at all, not only lose that one.
			saved.ObjectProperties["Shape"] = new Stamp();
			Assert.Empty(Reload(saved).ObjectProperties);
		}

		[Fact]
		public void ObjectWithEmptyNameFailsAndIsNotListed()
		{
			string project = PathOf("articles.lst");
			using (ListLabel ll = DesignerFunctionTests.NewArticleList(1))
			{
				// The nameless object is added first, so it is reported as error 1, and the named
				// object after it is still listed.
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
