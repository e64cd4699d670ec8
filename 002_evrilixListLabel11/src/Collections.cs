using System;
using System.Security;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
#pragma warning disable 1591

namespace evrilix.ListLabel11
{
	/// <summary>
	/// Contains all defined List &amp; Label fields and the list of retrieved data rows for the related table.
	/// </summary>
	public class FieldCollection : ElementBaseCollection
	{
		/// <summary>
		/// Initializes a new instance of the FieldCollection class that is empty and has the default initial capacity.
		/// </summary>
		/// <param name="ll">A ListLabel component to which this FieldCollection belongs.</param>
		public FieldCollection( ListLabel ll ) : base( ll )
		{
		}

		/// <summary>
		/// Copies the elements of the FieldCollection to a new ElementBaseEnumerator.
		/// </summary>
		/// <returns>A ElementBaseEnumerator for the entire FieldCollection.</returns>
		public override ElementBaseEnumerator GetEnumerator()
		{
			return new FieldEnumerator(m_LL, m_Values);
		}

		/// <summary>
		/// Removes all defined fields from the List &amp; Label job data.
		/// </summary>
		public override void Clear()
		{
			// The engine's field list is reset first, so the engine and the local dictionary are
			// emptied together. If LlDefineFieldStart throws, the local values are kept.
			m_LL.Core.LlDefineFieldStart();
			base.Clear();
		}

		/// <summary>
		/// Defines a field in the current job and sets the field contents to the specified string.
		/// </summary>
		/// <param name="name">Specifies the name of the field.</param>
		/// <param name="value">Specifies the contents of this field.</param>
		protected override void DefineElement(string name, string value)
		{
			DefineElement(name, value, LlFieldType.Text);
		}

		/// <summary>
		/// Defines a field in the current job and sets the field contents and type.
		/// </summary>
		/// <param name="name">Specifies the name of the field.</param>
		/// <param name="value">Specifies the contents of this field.</param>
		/// <param name="fieldType">Specifies the content type (for example image, html).</param>
		protected override void DefineElement(string name, string value, LlFieldType fieldType)
		{
			// Fields the current layout does not use are silently skipped, so the engine never
			// receives their values. Whether a field is used depends on the loaded project, so
			// this must run after a print job has started.
			bool used = m_LL.Core.LlPrintIsFieldUsed(name);
			if(used)
				m_LL.Core.LlDefineFieldExt(name, value, fieldType);
		}

		/// <summary>
		/// Defines a field in the current job and sets the field memory handle and type.
		/// </summary>
		/// <param name="name">Specifies the name of the field.</param>
		/// <param name="value">Specifies the contents of this field as a memory handle.</param>
		/// <param name="fieldType">Specifies the content type (for example image, html).</param>
		protected override void DefineElement(string name, IntPtr value, LlFieldType fieldType)
		{
			// The same used-field filter applies to handle-based values. A handle for an unused
			// field is not passed to the engine.
			bool used = m_LL.Core.LlPrintIsFieldUsed(name);
			if(used)
				m_LL.Core.LlDefineFieldExtHandle(name, value, fieldType);
		}
	}

	/// <summary>
	/// Supports simple iteration over a FieldCollection.
	/// </summary>
	public class FieldEnumerator : ElementBaseEnumerator
	{
		internal FieldEnumerator(ListLabel ll, IDictionary values) : base(ll, values) {}

		/// <summary>
		/// Gets the Field in the FieldCollection at the current position of the enumerator.
		/// </summary>
		public override Element Current
		{
			get
			{
				// A new Field is built on every access, so two reads of Current give distinct
				// objects.
				return new Field(m_LL, Name, Value);
			}
		}
	}

	/// <summary>
	/// Represents a List &amp; Label field.
	/// </summary>
	public class Field : Element
	{
		internal Field(ListLabel ll, string name, object value) : base(ll, name, value) {}

		/// <summary>
		/// Determines whether the field is being used by the report (with the current IDs for the label, items, card and userData keys).
		/// </summary>
		/// <returns>true if the field is used, otherwise false.</returns>
		public override bool IsUsed()
		{
			// Queries the engine on each call, so the result follows the current layout and is not
			// cached.
			return m_LL.Core.LlPrintIsFieldUsed(m_Name);
		}
	}
}
#pragma warning restore 1591
