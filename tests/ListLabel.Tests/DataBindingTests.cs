/*
 * Binds a ListLabel to several kinds of data: a DataTable, a DataView, a data reader, an object
 * list, and DataSets with and without a relation. Each binding is designed and then printed to a
 * text export, and the tests check the printed "Record " lines, the project text and the
 * exceptions for empty or unknown data. Bound turns off both dialogs and fixes the designer file
 * at bound.lst and the export file at out.txt under the test directory. A Design followed by a
 * Print, on the same instance or a fresh one, therefore shares one layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>Data-bound design and print: DataSource, DataMember and AutoMasterMode.</summary>
	public class DataBindingTests : TempDirTest
	{
		public class Item
		{
			public string Name { get; set; }
			public int Qty { get; set; }
		}

		/// <summary>
		/// Two rows let a test compare the first record in full and pick out the second by its
		/// value "b".
		/// </summary>
		private static DataTable Items()
		{
			DataTable t = new DataTable("Items");
			t.Columns.Add("Name");
			t.Columns.Add("Qty", typeof(int));
			t.Rows.Add("a", 1);
			t.Rows.Add("b", 2);
			return t;
		}

		/// <summary>
		/// The relation links Customers.ID to Orders.CustomerID: customer 1 owns orders 10 and 11,
		/// and customer 2 owns order 12. The master/detail tests expect exactly these in their
		/// output.
		/// </summary>
		private static DataSet Shop()
		{
			DataSet ds = new DataSet();
			DataTable c = ds.Tables.Add("Customers");
			c.Columns.Add("ID", typeof(int));
			c.Columns.Add("Name");
			DataTable o = ds.Tables.Add("Orders");
			o.Columns.Add("No", typeof(int));
			o.Columns.Add("CustomerID", typeof(int));
			c.Rows.Add(1, "Ann");
			c.Rows.Add(2, "Bob");
			o.Rows.Add(10, 1);
			o.Rows.Add(11, 1);
			o.Rows.Add(12, 2);
			ds.Relations.Add("CustOrders", c.Columns["ID"], o.Columns["CustomerID"]);
			return ds;
		}

		/// <summary>A ListLabel bound to source that designs and prints without dialogs.</summary>
		private ListLabel Bound(object source, string member, LlAutoMasterMode mode)
		{
			ListLabel ll = new ListLabel();
			ll.DataSource = source;
			ll.DataMember = member;
			ll.AutoMasterMode = mode;
			ll.AutoShowSelectFile = false;
			ll.AutoShowPrintOptions = false;
			ll.AutoDesignerFile = PathOf("bound.lst");
			ll.AutoDestination = LlPrintMode.Export;
			ll.ExportOptions["Export.File"] = PathOf("out.txt");
			return ll;
		}

		/// <summary>
		/// Each row carries a factory and not the source itself, because a reader can be read only
		/// once. The expected first record depends on the kind: the table, view and set prefix
		/// column names with the table name, the reader gives bare names, and the object list adds
		/// an LL.TableName field with an empty value.
		/// </summary>
		public static IEnumerable<object[]> Sources()
		{
			Func<object> table = () => Items();
			Func<object> view = () => Items().DefaultView;
			Func<object> reader = () => Items().CreateDataReader();
			Func<object> objects = () => new List<Item> { new Item { Name = "a", Qty = 1 }, new Item { Name = "b", Qty = 2 } };
			Func<object> set = () => { DataSet ds = new DataSet(); ds.Tables.Add(Items()); return ds; };
			yield return new object[] { "table", table, "Items.Name=a\tItems.Qty=1" };
			yield return new object[] { "view", view, "Items.Name=a\tItems.Qty=1" };
			yield return new object[] { "reader", reader, "Name=a\tQty=1" };
			yield return new object[] { "objects", objects, "Name=a\tLL.TableName=\tQty=1" };
			yield return new object[] { "set", set, "Items.Name=a\tItems.Qty=1" };
		}

		[Theory]
		[MemberData(nameof(Sources))]
		public void SourcePrintsItsRowsAndRaisesTheAutoDefineEvents(string kind, Func<object> source, string firstRecord)
		{
			// a reader reads once: the design takes one reader, the print another
			using (ListLabel design = Bound(source(), kind == "set" ? "Items" : "", LlAutoMasterMode.None))
				design.Design();
			// Only the DataSet needs DataMember "Items" to choose its table; every other source is
			// one table and takes an empty member.
			using (ListLabel ll = Bound(source(), kind == "set" ? "Items" : "", LlAutoMasterMode.None))
			{
				int fields = 0, lines = 0, pages = 0;
				ll.AutoDefineField += (s, e) => fields++;
				ll.AutoDefineNewLine += (s, e) => lines++;
				ll.AutoDefineNewPage += (s, e) => pages++;
				ll.Print();

				string[] records = Printed.Lines(PathOf("out.txt"), "Record ");
				Assert.Equal(2, records.Length);
				Assert.Equal("Record " + firstRecord, records[0]);
				Assert.Contains("=b", records[1]);
				// The counts are lower bounds: two records need at least two lines, one page, and
				// four field definitions (two fields times two records). The kind is passed as the
				// message so that a failure names the source.
				Assert.True(lines >= 2 && pages >= 1 && fields >= 4, kind);
			}
		}

		[Fact]
		public void EmptySourceThrowsNoData()
		{
			// Clearing the rows keeps the columns, so the binding is valid but has no records, and
			// Print throws LL_NoData_Exception.
			DataTable empty = Items();
			empty.Rows.Clear();
			using (ListLabel ll = Bound(empty, "", LlAutoMasterMode.None))
				Assert.Throws<LL_NoData_Exception>(() => ll.Print());
		}

		[Fact]
		public void AsFieldsPrintsEachParentFollowedByItsChildRows()
		{
			using (ListLabel ll = Bound(Shop(), "Customers", LlAutoMasterMode.AsFields))
			{
				ll.Design();
				string project = File.ReadAllText(PathOf("bound.lst"));
				// These are exact substrings of the designed project: both tables, the relation
				// written as child;parent;name, a default descending sort on Orders.No, and one
				// row section per table. Any change in separators or order in the project text
				// breaks them.
				Assert.Contains("Table Customers=Customers\nTable Orders=Orders\nRelation CustOrders=Orders;Customers;CustOrders\n", project);
				Assert.Contains("SortOrder Orders=No DESC;No [-]\n", project);
				Assert.Contains("[Row Customers]\nCustomers.ID\nCustomers.Name\n[Row Orders]\nOrders.No\n", project);

				ll.Print();
				// Taking the value of the first tab-separated field in each record gives the print
				// order: customer 1, its orders 10 and 11, then customer 2 and order 12.
				Assert.Equal(new[] { "1", "10", "11", "2", "12" },
					Printed.Lines(PathOf("out.txt"), "Record ").Select(r => r.Split('\t')[0].Split('=')[1]));
			}
		}

		[Fact]
		public void AsVariablesPrintsAPagePerMasterRowWithItsChildren()
		{
			using (ListLabel ll = Bound(Shop(), "Customers", LlAutoMasterMode.AsVariables))
			{
				ll.Design();
				ll.Print();

				// Lines before the first page marker are skipped. Skip(5) relies on page 1 holding
				// exactly the page line, two Var lines and two order records before page 2 starts.
				string[] lines = File.ReadAllLines(PathOf("out.txt")).SkipWhile(l => !l.StartsWith("[Page")).ToArray();
				Assert.Equal(new[] { "[Page 1]", "Var Customers.ID=1", "Var Customers.Name=Ann" }, lines.Take(3));
				Assert.Equal(new[] { "[Page 2]", "Var Customers.ID=2", "Var Customers.Name=Bob" }, lines.Skip(5).Take(3));
				Assert.Equal(new[] { "10", "11", "12" },
					Printed.Lines(PathOf("out.txt"), "Record ").Select(r => r.Split('\t')[0].Split('=')[1]));
			}
		}

		[Fact]
		public void UnknownDataMemberThrowsBadDatabaseStructure()
		{
			// A DataMember that names no table in the DataSet already fails at Design, with
			// LL_BadDatabaseStructure_Exception.
			using (ListLabel ll = Bound(Shop(), "Nope", LlAutoMasterMode.AsFields))
				Assert.Throws<LL_BadDatabaseStructure_Exception>(() => ll.Design());
		}
	}
}
