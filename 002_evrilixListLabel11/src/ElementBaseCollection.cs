using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
namespace evrilix.ListLabel11 {
	/// <summary>
	/// The ElementBaseCollection class is the abstract base class for ElementCollection and ChartFieldCollection.
	/// </summary>
	public abstract class ElementBaseCollection : IDictionary, ICollection, IEnumerable, IDisposable {
		/// <summary>
		/// These are the GetObjectType results for enhanced metafiles and bitmaps. DeleteGDIObject
		/// frees only these two kinds.
		/// </summary>
		protected const int OBJ_ENHMETAFILE = 13;
		protected const int OBJ_BITMAP = 7;
		protected ListLabel m_LL;
		/// <summary>
		/// Auxiliary method for DefineElement.
		/// <para>
		/// Calls the defineElement method of the ListLabel COM object and takes care of, for example, Null Value handling.
		/// </para>
		/// </summary>
		/// <param name="name">Name of the element</param>
		/// <param name="value">Content of the element</param>
		protected abstract void DefineElement(string name, string value);
		/// <summary>
		/// Auxiliary method for DefineElement.
		/// <para>
		/// Calls the defineElement method of the ListLabel COM object and takes care of, for example, Null Value handling.
		/// </para>
		/// </summary>
		/// <param name="name">Name of the element</param>
		/// <param name="value">Content of the element</param>
		/// <param name="fieldType">Presentation and format of the element type</param>
		protected abstract void DefineElement(string name, string value, LlFieldType fieldType );
		/// <summary>
		/// Auxiliary method for DefineElement
		/// <para>
		/// Calls the defineElement method of the ListLabel COM object and takes care of, for example, Null Value handling.
		/// </para>
		/// </summary>
		/// <param name="name">Name of the element</param>
		/// <param name="value">Content of the element</param>
		/// <param name="fieldType">Presentation and format of the element type</param>
		protected abstract void DefineElement(string name, IntPtr value, LlFieldType fieldType );
		/// <summary>
		/// Method should return an IEnumerator that iterates over all elements in the collection. 
		/// <para>
		/// To use this method you have to use:
		/// foreach (Element TempElement in YourElementCollection).
		/// </para>
		/// </summary>
		public abstract ElementBaseEnumerator GetEnumerator();
		/// <summary>
		/// Determines the type of a GDI object.
		/// </summary>
		/// <param name="hgdiobj">Handle of the GDI object</param>
		/// <returns>Type of the GDI object</returns>
		[DllImport("gdi32", EntryPoint="GetObjectType", ExactSpelling=true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _GetObjectType(IntPtr hgdiobj);
		/// <summary>
		/// Deletes a GDI object.
		/// </summary>
		/// <param name="hObject">Handle of the GDI object</param>
		/// <returns>True if successful else false</returns>
		[DllImport("gdi32", EntryPoint="DeleteObject", ExactSpelling=true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _DeleteObject(IntPtr hObject);
		/// <summary>
		/// Deletes an enhanced metafile.
		/// </summary>
		/// <param name="hMF">Handle of the metafile</param>
		/// <returns>True if successful else false</returns>
		[DllImport("gdi32", EntryPoint="DeleteEnhMetaFile", ExactSpelling=true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _DeleteEnhMetaFile(IntPtr hMF);
		/// <summary>
		/// Mirrors every value passed to DefineElement, keyed by name. Contains, the indexer and
		/// enumeration read from here, not from the report engine.
		/// </summary>
		protected Hashtable m_Values = new Hashtable();
		/// <summary>
		/// This collection owns the handles created for picture elements. m_GDIObjects holds the
		/// newest handle per name, and m_GDIObjectsPrev holds the one before it. Both are deleted
		/// on Clear and Dispose.
		/// </summary>
		protected Hashtable m_GDIObjects = new Hashtable();
		protected Hashtable m_GDIObjectsPrev = new Hashtable();
		
		/// <summary>
		/// Creates a new Instance of ElementBaseCollection.
		/// </summary>
		/// <param name="ll">Reference to currents ListLabel-Instance</param>
		internal ElementBaseCollection(ListLabel ll) {
			m_LL = ll;
		}
		/// <summary>
		/// Releases all resources used by ElementBaseCollection.
		/// </summary>
		~ElementBaseCollection() {
			// Dispose can run again here after an explicit call. By then both handle tables are
			// empty, so no handle is deleted a second time.
			Dispose();
		}
		/// <summary>
		/// Releases all resources used by ElementBaseCollection.
		/// </summary>
		public void Dispose() {
			m_Values.Clear();
			DeleteGDIObjects();
		}
		/// <summary>
		/// Clears the collection
		/// </summary>
		public virtual void Clear()	{
			m_Values.Clear();
			DeleteGDIObjects(); // Delete all "old" GDIObjects
		}
		bool ICollection.IsSynchronized {
			get {
				return false;
			}
		}
		int ICollection.Count {
			get {
				return m_Values.Count;
			}
		}
		/// <summary>
		/// Unsupported method.
		/// </summary>
		/// <value>null</value>
		object ICollection.SyncRoot {
			get {
				return null;
			}
		}
		/// <summary>
		/// Unsupported method.
		/// </summary>
		void ICollection.CopyTo(Array array, int index) {
			throw  new NotSupportedException("Property Values is not supported");
		}
		/// <summary>
		/// Determines if the collection contains an element with the specified name.
		/// </summary>
		/// <param name="name">Name of the element</param>
		/// <returns>True if the collection contains an element with the specified name. Otherwise, false.</returns>
		public bool Contains(string name) {
			return m_Values.Contains(name);
		}
		/// <summary>
		/// Gets or sets the value in the collection.
		/// </summary>
		/// <value>An object containing the value of the specified element.</value>
		private object this[ string name ] {
			get {
				return m_Values[name];
			}
			set {
				// The setter goes through Add(string, object), so assigned values get the same
				// type dispatch as any other add.
				Add(name, value);
			}
		}
		ICollection IDictionary.Keys {
			get {
				return m_Values.Keys;
			}
		}
		bool IDictionary.IsFixedSize {
			get {
				return false;
			}
		}
		bool IDictionary.IsReadOnly {
			get {
				return false;
			}
		}
		/// <summary>
		/// Unsupported method.
		/// </summary>
		ICollection IDictionary.Values {
			get {
				throw  new NotSupportedException("Property Values is not supported");
			}
		}
		/// <summary>
		/// Gets or sets the value in the collection.
		/// </summary>
		/// <value>An object containing the value of the specified element.</value>
		object IDictionary.this[ object name ] {
			get {
				// Keys are compared as strings, so 1 and "1" refer to the same element. A null key
				// throws.
				return this [name.ToString()];
			}
			set {
				this [name.ToString()] = value;
			}
		}
		void IDictionary.Add(object name, object value	) {
			Add(name.ToString(), value);
		}
		bool IDictionary.Contains(object name) {
			return Contains(name.ToString());
		}
		void IDictionary.Remove(object name) {
			throw  new NotSupportedException("Property Values is not supported");
		}
		IDictionaryEnumerator IDictionary.GetEnumerator() {
			return GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		/// <summary>
		/// Helper Method for adding elements
		/// </summary>
		protected void AddElement(string name, string value) {
			// The value is recorded before DefineElement runs, so it stays in m_Values even when
			// DefineElement skips it or throws.
			m_Values[name] = value;
			DefineElement(name, value);
		}
		/// <summary>
		/// Helper Method for adding elements
		/// </summary>
		protected void AddElement(string name, string value, LlFieldType fieldType) {
			m_Values[name] = value;
			DefineElement(name, value, fieldType);
		}
		/// <summary>
		/// Helper Method for adding elements
		/// </summary>
		protected void AddElement(string name, IntPtr value, LlFieldType fieldType) {
			m_Values[name] = value;
			DefineElement(name, value, fieldType);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, string value) {
			AddElement(name, value);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, char[] value) {
			AddElement(name, new string(value));
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, StringBuilder value) {
			AddElement(name, value.ToString());
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, short value) {
			AddElement(name, value.ToString(), LlFieldType.Numeric);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, int value) {
			AddElement(name, value.ToString(), LlFieldType.Numeric);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, long value) {
			AddElement(name, value.ToString(), LlFieldType.Numeric);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, float value) {
			// Float, double and decimal use ToString() with the current culture, so the decimal
			// separator follows the thread's culture settings.
			AddElement(name, value.ToString(), LlFieldType.Numeric);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, double value) {
			AddElement(name, value.ToString(), LlFieldType.Numeric);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, byte value) {
			AddElement(name, value.ToString(), LlFieldType.Numeric);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, decimal value) {
			AddElement(name, value.ToString(), LlFieldType.Numeric);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, bool value) {
			// Booleans are passed as "1" or "0".
			AddElement(name, value? "1": "0", LlFieldType.Boolean);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, System.DateTime value) {
			// The date goes as a day number counted from 1899-12-30, e.g. 2000-01-01 12:00 becomes
			// "36526.5".
			AddElement(name, DateToJulian(value).ToString(), LlFieldType.Date_Delphi);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, System.Drawing.Bitmap value) {
			// GetHbitmap creates a new GDI handle on every call. This collection takes it over
			// through AddGDIObject and deletes it later.
			IntPtr hBMP = value.GetHbitmap();
			// The handle is registered before the element is defined, so it is still tracked and
			// deleted on Clear if the define step throws.
			AddGDIObject(name, hBMP);
			AddElement(name, hBMP, LlFieldType.Drawing_hBitmap);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, System.Drawing.Icon value) {
			// Add() checks type of parameter. The bitmap is only needed for its handle.
			using (Bitmap bm = value.ToBitmap()) {
				Add(name, bm);
			}
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, System.Drawing.Imaging.Metafile value) {
			IntPtr hEMETA = value.GetHenhmetafile();
			AddGDIObject(name, hEMETA);
			// The handle is owned here too and is freed with DeleteEnhMetaFile.
			AddElement(name, hEMETA, LlFieldType.Drawing_hEMeta);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection. The format and optional text mode are retrieved from the PBarcode parameter.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, LlBarcode value) {
			// The field type is the barcode type OR-ed with the text mode, so the two enums must
			// occupy separate bits.
			LlFieldType EleType = (LlFieldType) ((int) value.BarcodeType | (int) value.Textmode);
			AddElement(name, value.Content, EleType);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, object value) {
			// Runtime types are tested in order, and the first match wins. Anything unmatched ends
			// in ToString() below, so a null value throws there.
			if (value is System.Int16) {
				Add(name, (short) value);
				return;
			}
			if (value is System.Int32) {
				Add(name, (int) value);
				return;
			}
			if (value is System.Int64) {
				Add(name, (long) value);
				return;
			}
			if (value is System.Single) {
				Add(name, (float) value);
				return;
			}
			if (value is System.Double) {
				Add(name, (double) value);
				return;
			}
			if (value is System.Byte) {
				Add(name, (byte) value);
				return;
			}
			if (value is System.Decimal) {
				Add(name, (decimal) value);
				return;
			}
			if (value is System.Boolean) {
				Add(name, (bool) value);
				return;
			}
			if (value is System.DateTime) {
				Add(name, (System.DateTime) value);
				return;
			}
			if (value is System.Drawing.Bitmap) {
				Add(name, (System.Drawing.Bitmap) value);
				return;
			}
			if (value is System.Drawing.Icon) {
				Add(name, (System.Drawing.Icon) value);
				return;
			}
			if (value is System.Drawing.Imaging.Metafile) {
				Add(name, (System.Drawing.Imaging.Metafile) value);
				return;
			}
			if (value is LlBarcode) {
				Add(name, (LlBarcode) value);
				return;
			}
			// Photos read from the Northwind-Database of Microsoft Access
			if (value is System.Byte[]) {
				// Only byte arrays whose element name contains "Photo" or "Picture" are decoded.
				// Other byte arrays become the text of ToString(), which is the type name.
				if ((name.LastIndexOf("Photo") != - 1) || (name.LastIndexOf("Picture") != - 1)) {
					MemoryStream MemStream = new MemoryStream();
					byte[] bPhoto = value as byte[];
					// Check if the passed content is an embedded picture-object or an oleobject (which also contains the picture information)
					if ((bPhoto.Length > 79) && (bPhoto[78] == 66) && (bPhoto[79] == 77)) {
						// embedded picture
						MemStream.Write(bPhoto, 78, bPhoto.Length - 78);
						MemStream.Position = 0;
						// The length test above keeps both index reads in range. Everything from
						// offset 78 on is read as the image; the stream stays open while the
						// bitmap is handed on.
						Bitmap bm = new Bitmap(MemStream);
						Add(name, bm);
						bm.Dispose();
						MemStream.Close();
					}
					else {
						// oleobject
						Add(name, value.ToString());
					}
					// Returning here keeps a matched picture name from also reaching the generic
					// text add below.
					return;
				}
			}
			Add(name, value.ToString());
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		public virtual void Add(string name, string value, LlFieldType fieldType) {
			AddElement(name, value, fieldType);
		}
		/// <summary>
		/// Adds a new element value from a stream to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Stream of the element to add</param>
		public virtual void AddFromStream(string name, Stream value) {
			// The reader is not disposed, so the caller's stream stays open, positioned at its
			// end.
			StreamReader reader = new StreamReader(value);
			this.Add(name, reader.ReadToEnd());
		}
		/// <summary>
		/// Adds a new element value from a stream to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Stream of the element to add</param>
		/// <param name="fieldType">Type of the element to add</param>
		public virtual void AddFromStream(string name, Stream value, LlFieldType fieldType) {
			StreamReader reader = new StreamReader(value);
			AddElement(name, reader.ReadToEnd(), fieldType);
		}
		/// <summary>
		/// Adds a new element value from a TextReader to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">TextReader of the element to add</param>
		public virtual void AddFromTextReader(string name, TextReader value) {
			AddElement(name, value.ReadToEnd());
		}
		/// <summary>
		/// Adds a new element value from a TextReader to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">TextReader of the element to add</param>
		/// <param name="fieldType">Type of the element to add</param>
		public virtual void AddFromTextReader(string name, TextReader value, LlFieldType fieldType) {
			AddElement(name, value.ReadToEnd(), fieldType);
		}
		/// <summary>
		/// Adds the contents of a NameObjectCollectionBase object to the ElementCollection.
		/// </summary>
		public virtual void AddFromDictionary(NameObjectCollectionBase value) {
			AddFromDictionary((string) null, value, false);
		}

		/// <summary>
		/// Adds the contents of a NameObjectCollectionBase object to the ElementCollection.
		/// </summary>
		public virtual void AddFromDictionary(string namePrefix, NameObjectCollectionBase value) {
			AddFromDictionary(namePrefix, value, false);
		}

		/// <summary>
		/// Adds the contents of a NameObjectCollectionBase object to the ElementCollection.
		/// </summary>
		public virtual void AddFromDictionary(string namePrefix, NameObjectCollectionBase value, Boolean useReflection) {
			// The namePrefix can be empty, but no null-reference
			if (namePrefix == null) {
				namePrefix = "";
			}
			// If a nameprefix was entered, make sure it ends with "."
			if (namePrefix.Length != 0) {
				if (!namePrefix.EndsWith(".")) {
					namePrefix = namePrefix + ".";
				}
			}

			// Values are read through the collection's public string indexer "Item" by reflection.
			// If the type has none, pi is null and GetValue throws.
			PropertyInfo pi = value.GetType().GetProperty("Item", new Type[] {typeof(string)});
			foreach (string sKey in value.Keys) {
				object oValue = pi.GetValue(value, new object[]{sKey});
				// With useReflection, each value is flattened into its public properties and
				// fields under "prefix.key.". Otherwise the value itself becomes one element.
				if (useReflection) {
					this.AddFromObject(namePrefix + sKey, oValue);
				} else {
					this.Add(namePrefix + sKey, oValue);
				}
			}
		}

		/// <summary>
		/// Adds the contents of an IDictionary object to the ElementCollection.
		/// </summary>
		public virtual void AddFromDictionary(IDictionary value) {
			AddFromDictionary((string) null, value, false);
		}

		/// <summary>
		/// Adds the contents of an IDictionary object to the ElementCollection.
		/// </summary>
		public virtual void AddFromDictionary(string namePrefix, IDictionary value) {
			AddFromDictionary(namePrefix, value, false);
		}

		/// <summary>
		/// Adds the contents of an IDictionary object to the ElementCollection.
		/// </summary>
		public virtual void AddFromDictionary(string namePrefix, IDictionary value, Boolean useReflection) {
			// The namePrefix can be empty, but no null-reference
			if (namePrefix == null) {
				namePrefix = "";
			}
			// If a nameprefix was entered, make sure it ends with "."
			if (namePrefix.Length != 0) {
				if (!namePrefix.EndsWith(".")) {
					namePrefix = namePrefix + ".";
				}
			}

			foreach (object oKey in value.Keys) {
				object oValue = value[oKey];
				if (useReflection) {
					this.AddFromObject(namePrefix + oKey.ToString(), oValue);
				} else {
					this.Add(namePrefix + oKey.ToString(), oValue);
				}
			}
		}
		/// <summary>
		/// Adds the contents of an IDataRecord object to the ElementCollection.
		/// </summary>
		public virtual void AddFromDataRecord(IDataRecord value) {
			AddFromDataRecord((string) null, value);
		}
		/// <summary>
		/// Adds the contents of an IDataRecord object to the ElementCollection.
		/// </summary>
		public virtual void AddFromDataRecord(string namePrefix, IDataRecord value) {
			// The namePrefix can be empty, but no null-reference
			if (namePrefix == null) {
				namePrefix = "";
			}
			// If a nameprefix was entered, make sure it ends with "."
			if (namePrefix.Length != 0) {
				if (!namePrefix.EndsWith(".")) {
					namePrefix = namePrefix + ".";
				}
			}
			// Null columns arrive as DBNull, and DBNull goes through ToString() to an empty text.
			// This differs from AddFromDataRow, which writes "(NULL)".
			for (int i = 0; i < value.FieldCount; i++) {
				Add(namePrefix + value.GetName(i), value.GetValue(i));
			}
		}
		/// <summary>
		/// Adds the contents of an DataRow object to the ElementCollection.
		/// </summary>
		public virtual void AddFromDataRecord(DataRow value) {
			AddFromDataRecord((string) null, value);
		}
		/// <summary>
		/// Adds the contents of an DataRow object to the ElementCollection.
		/// </summary>
		public virtual void AddFromDataRecord(string namePrefix, DataRow value) {
			// The namePrefix can be empty, but no null-reference
			if (namePrefix == null) {
				namePrefix = "";
			}
			// If a nameprefix was entered, make sure it ends with "."
			if (namePrefix.Length != 0) {
				if (!namePrefix.EndsWith(".")) {
					namePrefix = namePrefix + ".";
				}
			}
			foreach (DataColumn dc in value.Table.Columns) {
				// As above, a DBNull cell becomes an empty text.
				Add(namePrefix + dc.ColumnName, value[dc]);
			}
		}
		/// <summary>
		/// Adds the contents of an object to the ElementCollection via reflection
		/// </summary>
		public virtual void AddFromObject(object value) {
			AddFromObject((string) null, value);
		}
		/// <summary>
		/// Adds the contents of an object to the ElementCollection via reflection
		/// </summary>
		public virtual void AddFromObject(string namePrefix, object value) {
			// The namePrefix can be empty, but no null-reference
			if (namePrefix == null) {
				namePrefix = "";
			}
			// If a nameprefix was entered, make sure it ends with "."
			if (namePrefix.Length != 0) {
				if (!namePrefix.EndsWith(".")) {
					namePrefix = namePrefix + ".";
				}
			}

			// A null value throws here.
			Type myType = value.GetType();
  
			// Properties
			PropertyInfo[] myPropInfo = myType.GetProperties();
			object myValue;
			foreach (PropertyInfo info in myPropInfo) {
				// Only public readable properties without index-parameter
				if ((info.CanRead) && (info.GetIndexParameters().Length == 0)) {
					myValue = info.GetValue(value, null);
					// Null members are skipped, so no element is defined for them. Members are
					// added through Add(string, object) one level deep, so nested objects become
					// their ToString() text.
					if (myValue != null) {
						Add(namePrefix + info.Name, myValue);
					}
				}
			}
    
			// Fields
			FieldInfo[] myFieldInfo = myType.GetFields();
			foreach (FieldInfo info in myFieldInfo) {
				// Only public fields possible
				myValue = info.GetValue(value);
				if (myValue != null) {
					Add(namePrefix + info.Name, myValue);
				}
			}
		}

		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element to add</param>
		/// <param name="value">Value of the element to add</param>
		/// <param name="fieldType">Type of the element to add</param>
		public virtual void AddFromHandle(string name, IntPtr value, LlFieldType fieldType) {
			AddElement(name, value, fieldType);
		}
		/// <summary>
		/// Adds the contents of a DataRow object to the ElementCollection.
		/// </summary>
		/// <param name="value">The DataRow to add</param>
		/// <param name="Prefix">Prefix put in front of the element names</param>
		/// <param name="AutoDefineElements">Handler that may rename, change or suppress each element</param>
		internal void AddFromDataRow(DataRow value, string Prefix, AutoDefineElementHandler AutoDefineElements) {
			// A prefix ending in ":" is joined directly, otherwise "." is inserted. E.g. "Orders"
			// and "Id" give "Orders.Id", while "Orders:" and "Id" give "Orders:Id". An empty
			// prefix uses the bare column name, and a null prefix throws.
			DataTable dt = value.Table;
			// Read once for all columns. The event args receive its negation.
			bool Printing = m_LL.Core.IsPrinting;
			// Without a handler, no column is ever suppressed.
			bool suppress = false;
			
			foreach (DataColumn dc in dt.Columns) {
				string fieldName;
				if (Prefix != string.Empty) {
					if (! Prefix.EndsWith(":"))
						fieldName = Prefix + "." + dc.ColumnName;
					else
						fieldName = Prefix + dc.ColumnName;
				}
				else
					fieldName = dc.ColumnName;
				object fieldValue = value[dc];

				if (AutoDefineElements != null) {
					AutoDefineElementEventArgs e = new AutoDefineElementEventArgs(! Printing, fieldName, fieldValue, 0);
					AutoDefineElements(this, e);
					// The handler may rename the field or replace its value. The null handling
					// below checks the replaced value but the type of the original column.
					fieldName = e.Name;
					fieldValue = e.Value;
					suppress = e.Suppress;
				}
				
				if (!suppress) {
					// A DBNull value is defined as "(NULL)" with a field type taken from the
					// column's data type. Unlisted types, such as Guid or byte[], fall back to
					// Text.
					if (fieldValue != DBNull.Value) {
						// Must work together with AutoDefineElements event
						Add(fieldName, fieldValue);
					} else if (dc.DataType == StringType || dc.DataType == CharType) {
						AddElement(fieldName, "(NULL)", LlFieldType.Text);
					} else if (dc.DataType == DateTimeType || dc.DataType == TimeSpanType) {
						AddElement(fieldName, "(NULL)", LlFieldType.Date);
					} else if (dc.DataType == BooleanType) {
						AddElement(fieldName, "(NULL)", LlFieldType.Boolean);
					} else if (dc.DataType == ByteType || dc.DataType == DecimalType || dc.DataType == DoubleType || dc.DataType == Int16Type || dc.DataType == Int32Type || dc.DataType == Int64Type || dc.DataType == SByteType || dc.DataType == SingleType || dc.DataType == UInt16Type || dc.DataType == UInt32Type || dc.DataType == UInt64Type) {
						AddElement(fieldName, "(NULL)", LlFieldType.Numeric);
					} else {
						AddElement(fieldName, "(NULL)", LlFieldType.Text);
					}
				}
			}//end for
		}//end method
		internal void AddFromDataRow(DataRow value, AutoDefineElementHandler AutoDefineElements) {
			// The table name is the prefix. An empty table name gives unprefixed field names.
			AddFromDataRow(value, value.Table.TableName, AutoDefineElements);
		}
		/// <summary>
		/// Adds the contents of a DataRow object to the ElementCollection.
		/// </summary>
		/// <param name="value">The DataRow to add</param>
		public virtual void AddFromDataRow(DataRow value) {
			AddFromDataRow(value, value.Table.TableName, null);
		}
		/// <summary>
		/// Adds the contents of a DataRow object to the ElementCollection with a specified prefix.
		/// </summary>
		/// <param name="value">The DataRow to add</param>
		public virtual void AddFromDataRow(DataRow value, string Prefix) {
			AddFromDataRow(value, Prefix, null);
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element</param>
		/// <param name="value">Value of the image file specified by path</param>
		public virtual void AddUserObject(string name, string value) {
			AddElement(name, value, LlFieldType.Drawing_UserObject);	// must be LlFieldType.Drawing_UserObject (instead of Drawing_String); because if the values comes from a DataSource (by ListLabel), it converts the string to something else.
		}
		/// <summary>
		/// Adds a new element value to the ElementCollection.
		/// </summary>
		/// <param name="name">Name of the element. ***The drawHandler will be attached by this name. So ensure that that name is unique to each usage of drawHandler!***</param>
		/// <param name="value">Value of the image file specified by path</param>
		/// <param name="drawHandler">Event Handler for UserObjects</param>
		public virtual void AddUserObject(string name, string value, DrawUserObjectHandler drawHandler) {
			AddElement(name, value, LlFieldType.Drawing_UserObject);	// must be LlFieldType.Drawing_UserObject (instead of Drawing_String); because if the values comes from a DataSource (by ListLabel), it converts the string to something else.
			// Handlers are keyed by the lower-cased name, so names differing only in case share
			// one handler, and a later registration replaces an earlier one. A null handler leaves
			// any existing registration in place.
			if (drawHandler != null)
				m_LL.UserObjects[name.ToLower()] = drawHandler;
		}
		/// <summary>
		/// Converts a Date object to a double value that is expected by the ListLabel Component.
		/// </summary>
		/// <param name="myDate">The date to be converted.</param>
		/// <returns>A double value containing the date in a supported format.</returns>
		protected double DateToJulian(DateTime myDate) {
			// Day 0 is 1899-12-30. The result is whole days from the date part plus the time of
			// day as a fraction, e.g. 1899-12-31 06:00 gives 1.25. Earlier dates give a negative
			// day count plus a positive fraction, e.g. 1899-12-29 12:00 gives -0.5.
			DateTime d1 = new DateTime(1899, 12, 30, 0, 0, 0);
			DateTime d2 = new DateTime(myDate.Year, myDate.Month, myDate.Day, 0, 0, 0);
			TimeSpan t = d2 - d1;
			TimeSpan t2 = myDate - d2;
			return t.TotalDays + t2.TotalSeconds / 86400;
		}
		/// <summary>
		/// Deletes GDI objects stored for subsequent delete operations.
		/// </summary>
		protected virtual void DeleteGDIObjects() {
			// Both generations are deleted and then both tables are emptied, so later adds start
			// without history.
			foreach (object Key in m_GDIObjects.Keys) {
				DeleteGDIObject((IntPtr) m_GDIObjects[Key]);
			}
			m_GDIObjects.Clear();
			foreach (object Key in m_GDIObjectsPrev.Keys) {
				DeleteGDIObject((IntPtr) m_GDIObjectsPrev[Key]);
			}
			m_GDIObjectsPrev.Clear();
		}
		/// <summary>
		/// Deletes a single GDI object.
		/// </summary>
		/// <param name="hObject">Handle of the GDI object</param>
		protected virtual void DeleteGDIObject(IntPtr hObject) {
			// The kind is checked first because bitmaps and metafiles need different delete calls.
			// Handles of any other type, or invalid handles (type 0), are left alone.
			switch (_GetObjectType(hObject)) {
				case OBJ_ENHMETAFILE:
					// Enhanced metafile
					_DeleteEnhMetaFile(hObject);
					break;
				case OBJ_BITMAP:
					//Bitmap
					_DeleteObject(hObject);
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Adds a GDI object.
		/// </summary>
		/// <param name="name">Name of the element</param>
		/// <param name="hObject">Handle of the GDI object</param>
		protected virtual void AddGDIObject(string name, IntPtr hObject) {
			// When a name is redefined, its current handle moves to the previous slot and the
			// handle before that is deleted. At most two handles per name live at once. E.g. a
			// third add of "Logo" frees the first bitmap and keeps the second and third.
			if (m_GDIObjects.ContainsKey(name)) {
				if (m_GDIObjectsPrev.ContainsKey(name)) {
					DeleteGDIObject((IntPtr) m_GDIObjectsPrev[name]);
					m_GDIObjectsPrev.Remove(name);
				}
				// don't re-define a gdi-object that is in the current page block (which will be deleted after calling llprint())
				m_GDIObjectsPrev.Add(name, m_GDIObjects[name]);
				m_GDIObjects.Remove(name);
			}
			// The branch above removed any existing key, so this Add cannot hit a duplicate.
			m_GDIObjects.Add(name, hObject);
		}
		
		/// <summary>
		/// These types are compared against DataColumn.DataType to choose the field type for null
		/// cells.
		/// </summary>
		protected static readonly System.Type ByteType = System.Type.GetType("System.Byte");
		protected static readonly System.Type DecimalType = System.Type.GetType("System.Decimal");
		protected static readonly System.Type DoubleType = System.Type.GetType("System.Double");
		protected static readonly System.Type Int16Type = System.Type.GetType("System.Int16");
		protected static readonly System.Type Int32Type = System.Type.GetType("System.Int32");
		protected static readonly System.Type Int64Type = System.Type.GetType("System.Int64");
		protected static readonly System.Type SByteType = System.Type.GetType("System.SByte");
		protected static readonly System.Type SingleType = System.Type.GetType("System.Single");
		protected static readonly System.Type UInt16Type = System.Type.GetType("System.UInt16");
		protected static readonly System.Type UInt32Type = System.Type.GetType("System.UInt32");
		protected static readonly System.Type UInt64Type = System.Type.GetType("System.UInt64");
		protected static readonly System.Type StringType = System.Type.GetType("System.String");
		protected static readonly System.Type CharType = System.Type.GetType("System.Char");
		protected static readonly System.Type DateTimeType = System.Type.GetType("System.DateTime");
		protected static readonly System.Type TimeSpanType = System.Type.GetType("System.TimeSpan");
		protected static readonly System.Type BooleanType = System.Type.GetType("System.Boolean");
	}
}
