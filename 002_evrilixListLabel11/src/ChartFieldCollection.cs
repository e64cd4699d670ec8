using System;
using System.Collections;
using System.Data;
namespace evrilix.ListLabel11 {
	/// <summary>
	/// The ChartFieldCollection includes all chartfields and their value of the current object.
	/// </summary>
	public class ChartFieldCollection : ElementBaseCollection {
		/// <summary>
		/// Creates a new Instance of ChartFieldCollection.
		/// </summary>
		/// <param name="ll">Reference to currents ListLabel-Instance</param>
		public ChartFieldCollection(ListLabel ll) : base(ll) {
		}
		/// <summary>
		/// Returns an IEnumerator that iterates over all elements in the collection.<br></br>
		/// Allows to use the foreach-syntax.
		/// </summary>
		/// <returns>An instance of ChartFieldEnumerator</returns>
		public override ElementBaseEnumerator GetEnumerator() {
			// The enumerator walks m_Values, so it also yields fields that were stored but never
			// defined because the layout does not use them.
			return new ChartFieldEnumerator(m_LL, m_Values);
		}
		/// <summary>
		/// Clears the chartfield collection.
		/// </summary>
		public override void Clear() {
			// The engine's chart field start is signalled before the stored values and picture
			// handles are dropped.
			m_LL.Core.LlDefineChartFieldStart();
			base.Clear();
		}
		/// <summary>
		/// Auxiliary method for DefineElement.
		/// <para>
		/// Calls the defineElement method of the ListLabel COM object and takes care of, for example, Null Value handling.
		/// </para>
		/// </summary>
		/// <param name="name">Name of the element</param>
		/// <param name="value">Content of the element</param>
		protected override void DefineElement(string name, string value) {
			// Plain strings are defined as Text.
			DefineElement(name, value, LlFieldType.Text);
		}
		/// <summary>
		/// Auxiliary method for DefineElement.
		/// <para>
		/// Calls the defineElement method of the ListLabel COM object and takes care of, for example, Null Value handling.
		/// </para>
		/// </summary>
		/// <param name="name">Name of the element</param>
		/// <param name="value">Content of the element</param>
		/// <param name="fieldType">Presentation and format of the element type</param>
		protected override void DefineElement(string name, string value, LlFieldType fieldType) {
			// Unused fields are not sent to the engine, but AddElement has already recorded them
			// in m_Values.
			bool bUsed = m_LL.Core.LlPrintIsChartFieldUsed(name);
			// define the field only if it is used
			if (bUsed) {
				m_LL.Core.LlDefineChartFieldExt(name, value, fieldType);
			}
		}
		/// <summary>
		/// Auxiliary method for DefineElement
		/// <para>
		/// Calls the defineElement method of the ListLabel COM object and takes care of, for example, Null Value handling.
		/// </para>
		/// </summary>
		/// <param name="name">Name of the element</param>
		/// <param name="value">Content of the element</param>
		/// <param name="fieldType">Presentation and format of the element type</param>
		protected override void DefineElement(string name, IntPtr value, LlFieldType fieldType) {
			// Handle-based values always throw here. AddGDIObject has already registered bitmap
			// and metafile handles, so they are still deleted on Clear.
			throw new NotSupportedException("This data type is not supported for chartfields");
		}
		/// <summary>
		/// Adds all data objects of entered enumerable object to the ChartFieldCollection to be represented by one as one chartrow.
		/// </summary>
		/// <param name="value">A collection that can be iterated - for instance: DataTable, Arrays, ArrayLists, XML-Documents. Collections stored in properties or fields of objects will NOT be used by this method!</param>
		/// <example>
		/// Example:
		/// <para>Two chartrows, one for series one, one for series two:</para>
		/// <code>
		/// ll.ChartFields.AddFromEnumerable("Series1.", ddt.DefaultView);
		/// ll.ChartFields.AddFromEnumerable("Series2.", ddt.DefaultView);
		/// </code>
		/// </example>
		public virtual void AddFromEnumerable(IEnumerable value) {
			AddFromEnumerable((string) null, value);
		}
		/// <summary>
		/// Adds all data objects of entered enumerable object to the ChartFieldCollection to be represented by one as one chartrow.
		/// </summary>
		/// <param name="value">A collection that can be iterated - for instance: DataTable, Arrays, ArrayLists, XML-Documents. Collections stored in properties or fields of objects will NOT be used by this method!</param>
		/// <param name="designMode">If true, only one data-object from the source object is iterated through and used.</param>
		public virtual void AddFromEnumerable(IEnumerable value, bool designMode) {
			AddFromEnumerable((string) null, value, designMode);
		}
		/// <summary>
		/// Adds all data objects of entered enumerable object to the ChartFieldCollection to be represented by one as one chartrow.
		/// </summary>
		/// <param name="namePrefix">A name for a prefix that is put in front of all field names.</param>
		/// <param name="value">A collection that can be iterated - for instance: DataTable, Arrays, ArrayLists, XML-Documents. Collections stored in properties or fields of objects will NOT be used by this method!</param>
		/// <example>
		/// Example:
		/// <para>Two chartrows, one for series one, one for series two:</para>
		/// <code>
		/// ll.ChartFields.AddFromEnumerable("Series1.", ddt.DefaultView);
		/// ll.ChartFields.AddFromEnumerable("Series2.", ddt.DefaultView);
		/// </code>
		/// </example>
		public virtual void AddFromEnumerable(string namePrefix, IEnumerable value) {
			AddFromEnumerable(namePrefix, value, false);
		}
		/// <summary>
		/// Adds all data objects of entered enumerable object to the ChartFieldCollection to be represented by one as one chartrow.
		/// </summary>
		/// <param name="namePrefix">A name for a prefix that is put in front of all field names.</param>
		/// <param name="value">A collection that can be iterated - for instance: DataTable, Arrays, ArrayLists, XML-Documents. Collections stored in properties or fields of objects will NOT be used by this method!</param>
		/// <param name="designMode">If true, only one data-object from the source object is iterated through and used.</param>
		public virtual void AddFromEnumerable(string namePrefix, IEnumerable value, bool designMode) {
			// ForObjects is the row declaration used when no chart type is given.
			AddFromEnumerable(namePrefix, value, designMode, LlDeclareChartRow.ForObjects);
		}
		/// <summary>
		/// Adds all data objects of entered enumerable object to the ChartFieldCollection to be represented by one as one chartrow.
		/// </summary>
		/// <param name="namePrefix">A name for a prefix that is put in front of all field names.</param>
		/// <param name="value">A collection that can be iterated - for instance: DataTable, Arrays, ArrayLists, XML-Documents. Collections stored in properties or fields of objects will NOT be used by this method!</param>
		/// <param name="designMode">If true, only one data-object from the source object is iterated through and used.</param>
		/// <param name="chartType">Set this to become more control about how declared chart rows in the data source are treated. See documentation of LlDeclareChartRow. </param>
		public virtual void AddFromEnumerable(string namePrefix, IEnumerable value, bool designMode, 
				LlDeclareChartRow chartType) {
			// The namePrefix can be empty, but no null-reference
			if (namePrefix == null) {
				namePrefix = "";
			}
			// If a nameprefix was entered, make sure it ends with "."
			if (namePrefix.Length != 0 && !namePrefix.EndsWith(".")) {
				namePrefix = namePrefix + ".";
			}
			// A null value throws here. The prefix is normalised once, and AddFromObject receives
			// it already ending in ".".
			IEnumerator ie = value.GetEnumerator();
			while (ie.MoveNext()) {
				AddFromObject(namePrefix, ie.Current);
				// One row is declared per item, after that item's fields are added, so three items
				// give three rows.
				m_LL.Core.LlPrintDeclareChartRow(chartType);
				// In design mode, only the first item's row is declared. An empty source declares
				// no row in either mode.
				if (designMode) return;
			}
		}
		/// <summary>
		/// Adds all data objects of entered DataTable object to the ChartFieldCollection to be represented by one as one chartrow.
		/// </summary>
		/// <param name="value">The data table object which should be used for the chartfield.</param>
		/// <example>
		/// Example:
		/// <code>
		/// ll.ChartFields.AddFromDataTable("Series1.", custDS.Tables["Customers"]);
		/// </code>
		/// </example>
		public virtual void AddFromDataTable(DataTable value) {
			AddFromDataTable((string) null, value);
		}
		/// <summary>
		/// Adds the data objects of entered DataTable object to the ChartFieldCollection to be represented by one as one chartrow.
		/// </summary>
		/// <param name="value">The data table object which should be used for the chartfield.</param>
		/// <param name="designMode">If true, only one data-object from the source object is iterated through and used.</param>
		/// <example>
		/// Example:
		/// <code>
		/// ll.ChartFields.AddFromDataTable("Series1.", custDS.Tables["Customers"], designMode);
		/// </code>
		/// </example>
		public virtual void AddFromDataTable(DataTable value, bool designMode) {
			AddFromDataTable((string) null, value, designMode);
		}
		/// <summary>
		/// Adds all data objects of entered DataTable object to the ChartFieldCollection to be represented by one as one chartrow.
		/// </summary>
		/// <param name="namePrefix">A name for a prefix that is put in front of all field names.</param>
		/// <param name="value">The data table object which should be used for the chartfield.</param>
		/// <example>
		/// Example:
		/// <code>
		/// ll.ChartFields.AddFromDataTable("Series1.", custDS.Tables["Customers"]);
		/// </code>
		/// </example>
		public virtual void AddFromDataTable(string namePrefix, DataTable value) {
			AddFromDataTable(namePrefix, value, false);
		}
		/// <summary>
		/// Adds all data objects of entered DataTable object to the ChartFieldCollection to be represented by one as one chartrow.
		/// </summary>
		/// <param name="namePrefix">A name for a prefix that is put in front of all field names.</param>
		/// <param name="value">The data table object which should be used for the chartfield.</param>
		/// <param name="designMode">If true, only one data-object from the source object is iterated through and used.</param>
		/// <example>
		/// Example:
		/// <code>
		/// ll.ChartFields.AddFromDataTable("Series1.", custDS.Tables["Customers"], designMode);
		/// </code>
		/// </example>
		public virtual void AddFromDataTable(string namePrefix, DataTable value, bool designMode) {
			AddFromDataTable(namePrefix, value, designMode, LlDeclareChartRow.ForObjects);
		}
		/// <summary>
		/// Adds all data objects of entered DataTable object to the ChartFieldCollection to be represented by one as one chartrow.
		/// </summary>
		/// <param name="namePrefix">A name for a prefix that is put in front of all field names.</param>
		/// <param name="value">The data table object which should be used for the chartfield.</param>
		/// <param name="designMode">If true, only one data-object from the source object is iterated through and used.</param>
		/// <param name="chartType">Set this to become more control about how declared chart rows in the data source are treated. See documentation of LlDeclareChartRow.</param>
		/// <example>
		/// Example:
		/// <code>
		/// ll.ChartFields.AddFromDataTable("Series1.", custDS.Tables["Customers"], designMode, LlDeclareChartRow.ForOther);
		/// </code>
		/// </example>
		public virtual void AddFromDataTable(string namePrefix, DataTable value, bool designMode, 
				LlDeclareChartRow chartType) {
			// Same pattern per row, but values go through AddFromDataRecord, where DBNull becomes
			// an empty text rather than "(NULL)". A null table throws.
			foreach (DataRow dr in value.Rows) {
				AddFromDataRecord(namePrefix, dr);
				m_LL.Core.LlPrintDeclareChartRow(chartType);
				if (designMode) break;
			}
		}
	}
}
