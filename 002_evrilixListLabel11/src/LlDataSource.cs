/*
 * Turns arbitrary data objects into a two-level enumeration: records first, then the named values
 * inside each record. LlDataSource classifies the source once in Init and sets flags.
 * LlDataSourceEnumerator reads those flags to pick either a plain IEnumerator or an IDataReader
 * cursor. Each record is wrapped in an LlDataRecord, whose enumerator flattens a DataRow,
 * DataRowView, reader or any object's public properties and fields into name/value pairs, yielded
 * as LlDataItem. Parent and child rows along DataSet relations come back as new LlDataSource
 * instances, so related tables go through the same path.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	#region LlDataSource
	/// <summary>
	/// Simplified data source which works with the LlDataSourceEnumerator
	/// </summary>
	internal class LlDataSource : IEnumerable
	{
		internal object _Source;
		internal bool _IsDataView;
		internal bool _IsDataReader;
		internal bool _IsEnumerable;

		public LlDataSource(object source)
		{
			Init(source, null);
		}


		public LlDataSource(object source, string member)
		{
			Init(source, member);
		}


		/// <summary>
		/// The order of the checks matters. DataSet and DataTable also implement IListSource, and
		/// DataView implements IList, so they must be matched before the generic branches. A reader
		/// that also implements IEnumerable must hit the IDataReader branch before the IEnumerable
		/// one.
		/// </summary>
		public void Init(object source, string member)
		{
			if (source is DataSet)
			{
				_IsDataView = true;
				_IsEnumerable = true;
				DataSet ds = (DataSet)source;
				if ((member != null) && (ds.Tables[member] != null))
				{
					_Source = ds.Tables[member].DefaultView;
				}
				else
				{
					// A null or unknown member falls back to the first table. A DataSet with no
					// tables makes Tables[0] throw.
					_Source = ds.Tables[0].DefaultView;
				}
			}
			else if (source is DataTable)
			{
				_IsDataView = true;
				_IsEnumerable = true;
				_Source = ((DataTable)source).DefaultView;
			}
			else if (source is DataView)
			{
				_IsDataView = true;
				_IsEnumerable = true;
				_Source = source;
			}
			else if (source is DataViewManager)
			{
				_IsDataView = true;
				_IsEnumerable = true;
				DataViewManager dvm = (DataViewManager)source;
				if ((member != null) && (dvm.DataSet.Tables[member] != null))
				{
					_Source = dvm.CreateDataView(dvm.DataSet.Tables[member]);
				}
				else
				{
					_Source = dvm.CreateDataView(dvm.DataSet.Tables[0]);
				}
			}
			else if (source is IDataReader)
			{
				// _IsEnumerable stays false here, so the enumerator drives this source with Read
				// instead of GetEnumerator.
				_IsDataReader = true;
				_Source = source;
			}
			else if (source is IListSource)
			{
				_IsEnumerable = true;
				_Source = ((IListSource)source).GetList();
			}
			else if (source is IList)			// Array
			{
				_IsEnumerable = true;
				_Source = source;
			}
			else if (source is IEnumerable)		// Rest, including Hashtable
			{
				_IsEnumerable = true;
				_Source = source;
			}
			else
			{
				throw new ArgumentException("No valid DataSource; object must be enumerabable");
			}
		}


		public IEnumerator GetEnumerator()
		{
			return new LlDataSourceEnumerator(this);
		}
	}
	#endregion


	#region LlDataSourceEnumerator
	internal class LlDataSourceEnumerator : IEnumerator
	{
		// Is set to one of the following objects
		private object _Source;
		private IEnumerator _Enumerator;
		private IDataReader _DataReader;
		private System.Data.DataView _dv;
		private DataRow _dr;

		/// <summary>
		/// The DataView branch in Init also sets _IsEnumerable, so a view gets both _Enumerator and
		/// _dv. GetCurrentRow depends on that pairing.
		/// </summary>
		public LlDataSourceEnumerator(LlDataSource parent)
		{
			_Source = parent._Source;

			if (parent._IsEnumerable)
			{
				_Enumerator = ((IEnumerable)_Source).GetEnumerator();
			}
			if (parent._IsDataReader)
			{
				// For a reader, builds an empty DataTable that matches the reader's schema plus
				// one reusable row, _dr. GetCurrentRow refills that row on each call. If the
				// reader returns no schema table, _dr stays null and GetCurrentRow returns null.
				_DataReader = _Source as IDataReader;
				DataTable dt = _DataReader.GetSchemaTable();
				DataTable dtNew = new DataTable();
				if (dt != null)
				{
					foreach (DataRow row in dt.Rows)
					{
						DataColumn column = new DataColumn((string)row["ColumnName"], (Type)row["DataType"]);
						dtNew.Columns.Add(column);
					}

					_dr = dtNew.NewRow();
				}
			}
			else if (parent._IsDataView)
			{
				_dv = _Source as DataView;
			}
		}


		/// <summary>
		/// Creates a new LlDataRecord on every read. For a reader, the record wraps the reader
		/// itself, so its values are whatever row the reader is on when the record is enumerated.
		/// </summary>
		public object Current
		{
			get
			{
				if (_Enumerator != null)
				{
					return new LlDataRecord(_Enumerator.Current);
				}
				else if (_DataReader != null)
				{
					return new LlDataRecord(_DataReader);
				}

				return null;
			}
		}


		/// <summary>
		/// On the reader path the same DataRow instance is returned and overwritten each time, so a
		/// caller keeping it sees only the latest values.
		/// </summary>
		public DataRow GetCurrentRow(bool isDesignMode)
		{
			DataRow row = null;

			if ((_DataReader != null) && (_dr != null))
			{
				row = _dr;
				for (int i = 0; i < _DataReader.FieldCount; i++)
				{
					row[i] = _DataReader.GetValue(i);
				}
			}
			else if (_dv != null)
			{
				// In design mode an empty view yields a detached blank row, so the columns are
				// still available. Otherwise the row comes from _Enumerator.Current, which
				// requires a prior successful MoveNext.
				if ((_dv.Count > 0) || (!isDesignMode))
				{
					row = ((DataRowView)_Enumerator.Current).Row;
				}
				else
				{
					row = _dv.Table.NewRow();
				}
			}

			return row;
		}


		public bool MoveNext()
		{
			if (_Enumerator != null)
			{
				return _Enumerator.MoveNext();
			}
			else if (_DataReader != null)
			{
				return _DataReader.Read();
			}

			return false;
		}


		/// <summary>
		/// Iterating again requires a new enumerator from LlDataSource.GetEnumerator.
		/// </summary>
		public void Reset()
		{
			throw new NotSupportedException("Reset ist not supported...");
		}
	}
	#endregion


	#region LlDataRecord
	/// <summary>
	/// Simplified data record which works with the LlDataRecordEnumerator
	/// </summary>
	internal class LlDataRecord : IEnumerable
	{
		internal object _Record;
		internal string _Prefix;

		public LlDataRecord(object record)
		{
			_Record = record;
		}

		public IEnumerator GetEnumerator()
		{
			return new LlDataRecordEnumerator(this);
		}

		/// <summary>
		/// Computed once and cached in _Prefix. For example, a row from table "Orders" gives
		/// "Orders.", and a record that is not a row gives an empty string.
		/// </summary>
		public string Prefix
		{
			get
			{
				if (_Prefix == null)
				{
					DataRow row = _Record as DataRow;
					if ((row == null) && (_Record is DataRowView))
					{
						row = (_Record as DataRowView).Row;
					}

					if (row != null)
					{
						// Add table name as prefix
						_Prefix = row.Table.TableName + ".";
					}
					else
					{
						_Prefix = string.Empty;
					}
				}

				return _Prefix;
			}
		}

		/// <summary>
		/// Gathers parent rows across every parent relation into one ArrayList, which Init treats
		/// as an IList. With two relations each returning one parent, the new source yields two
		/// DataRow records. Returns null for non-row records or tables without parent relations.
		/// </summary>
		public LlDataSource GetParentRows()
		{
			if ((_Record is DataRowView) || (_Record is DataRow))
			{
				DataRowView rv = null;
				DataRow row = null;
				ArrayList arr = new ArrayList();

				if (_Record is DataRowView)
				{
					rv = (DataRowView)_Record;
					row = rv.Row;
				}
				else
				{
					row = (DataRow)_Record;
				}

				if (row.Table.ParentRelations.Count > 0)
				{
					foreach (DataRelation rel in row.Table.ParentRelations)
					{
						arr.AddRange(row.GetParentRows(rel));
					}
					return new LlDataSource(arr);
				}
				else
				{
					return null;
				}
			}

			return null;
		}

		/// <summary>
		/// Mirrors GetParentRows over ChildRelations. Child rows from all relations are merged into
		/// one list, in relation order.
		/// </summary>
		public LlDataSource GetChildRows()
		{
			DataRowView rv = null;
			DataRow row = null;

			if ((_Record is DataRowView) || (_Record is DataRow))
			{
				ArrayList arr = new ArrayList();

				if (_Record is DataRowView)
				{
					rv = (DataRowView)_Record;
					row = rv.Row;
				}
				else
				{
					row = (DataRow)_Record;
				}

				if (row.Table.ChildRelations.Count > 0)
				{
					foreach (DataRelation rel in row.Table.ChildRelations)
					{
						arr.AddRange(row.GetChildRows(rel));
					}
					return new LlDataSource(arr);
				}
				else
				{
					return null;
				}
			}

			return null;
		}
	}
	#endregion


	#region LlDataRecordEnumerator (members of the record)
	internal class LlDataRecordEnumerator : IEnumerator
	{
		private Hashtable _Items;
		private IEnumerator _Enumerator;

		/// <summary>
		/// Values are read eagerly into a Hashtable at construction. A reader with duplicate column
		/// names, such as two "ID" columns from a join, makes Hashtable.Add throw
		/// ArgumentException.
		/// </summary>
		public LlDataRecordEnumerator(LlDataRecord parent)
		{
			_Items = new Hashtable();
			object o = parent._Record;

			if (o is DataRow)
			{
				DataRow dr = (DataRow)o;
				foreach (DataColumn dc in dr.Table.Columns)
					_Items.Add(dc.ColumnName, dr[dc]);
			}

			else if (o is DataRowView)
			{
				DataRowView rv = (DataRowView)o;
				foreach (DataColumn dc in rv.Row.Table.Columns)
					_Items.Add(dc.ColumnName, rv[dc.ColumnName]);
			}

			else if (o is IDataReader)
			{
				IDataReader reader = (IDataReader)o;
				for (int i = 0; i < reader.FieldCount; i++)
					_Items.Add(reader.GetName(i), reader.GetValue(i));
			}

			else
			{
				// If no special rule apply: get all properties and fields
				Type t = o.GetType();
				PropertyInfo[] pi = t.GetProperties();
				foreach (PropertyInfo p in pi)
				{
					// Indexed properties are skipped because GetValue with a null index array
					// cannot read them.
					if (p.CanRead && p.GetIndexParameters().Length == 0)
						_Items.Add(p.Name, p.GetValue(o, null));
				}

				FieldInfo[] fi = t.GetFields();
				foreach (FieldInfo f in fi)
					_Items.Add(f.Name, f.GetValue(o));

			}
			// Hashtable enumeration follows hash order, not column or declaration order, so items
			// are not returned in source order.
			_Enumerator = _Items.GetEnumerator();
		}

		public object Current
		{
			get
			{
				return new LlDataItem((DictionaryEntry)_Enumerator.Current);
			}
		}


		public bool MoveNext()
		{
			return _Enumerator.MoveNext();
		}


		public void Reset()
		{
			_Enumerator.Reset();
		}
	}
	#endregion


	#region LlDataItem
	internal class LlDataItem
	{
		private string _Name;
		private object _Value;
		private Type _Type;

		public LlDataItem(DictionaryEntry item)
		{
			_Name = (string)item.Key;
			_Value = item.Value;
			// A null value leaves _Type null.
			_Type = (item.Value != null) ? item.Value.GetType() : null;
		}

		public string Name
		{
			get { return _Name; }
		}

		public object Value
		{
			get { return _Value; }
		}
	}
	#endregion
}
