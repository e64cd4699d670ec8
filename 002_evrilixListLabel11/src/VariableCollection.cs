using System;
using System.Collections;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// Contains all defined variables of the job, the counterpart of FieldCollection for
	/// variables.
	/// </summary>
	public class VariableCollection : ElementBaseCollection
	{
		/// <summary>
		/// Initializes a new instance of the VariableCollection class that is empty and has the default initial capacity.
		/// </summary>
		/// <param name="ll">A ListLabel component to which this VariableCollection belongs.</param>
		public VariableCollection( ListLabel ll ) : base( ll )
		{
		}

		/// <summary>
		/// Copies the elements of the VariableCollection to a new ElementBaseEnumerator.
		/// </summary>
		/// <returns>A ElementBaseEnumerator for the entire VariableCollection.</returns>
		public override ElementBaseEnumerator GetEnumerator()
		{
			return new VariableEnumerator(m_LL, m_Values);
		}

		/// <summary>
		/// Removes all defined variables from the job data.
		/// </summary>
		public override void Clear()
		{
			// The engine's variable list is reset first, so the engine and the local dictionary
			// are emptied together. If LlDefineVariableStart throws, the local values are kept.
			m_LL.Core.LlDefineVariableStart();
			base.Clear();
		}

		/// <summary>
		/// Defines a variable in the current job and sets the variable contents to the specified string.
		/// </summary>
		/// <param name="name">Specifies the name of the variable.</param>
		/// <param name="value">Specifies the contents of this variable.</param>
		protected override void DefineElement(string name, string value)
		{
			DefineElement(name, value, LlFieldType.Text);
		}

		/// <summary>
		/// Defines a variable in the current job and sets the variable contents and type.
		/// </summary>
		/// <param name="name">Specifies the name of the variable.</param>
		/// <param name="value">Specifies the contents of this variable.</param>
		/// <param name="fieldType">Specifies the content type (for example image, html).</param>
		protected override void DefineElement(string name, string value, LlFieldType fieldType)
		{
			// Variables the current layout does not use are silently skipped, so the engine never
			// receives their values.
			bool used = m_LL.Core.LlPrintIsVariableUsed(name);
			if(used)
				m_LL.Core.LlDefineVariableExt(name, value, fieldType);
		}

		/// <summary>
		/// Defines a variable in the current job and sets the variable memory handle and type.
		/// </summary>
		/// <param name="name">Specifies the name of the variable.</param>
		/// <param name="value">Specifies the contents of this variable as a memory handle.</param>
		/// <param name="fieldType">Specifies the content type (for example image, html).</param>
		protected override void DefineElement(string name, IntPtr value, LlFieldType fieldType)
		{
			// The same used-variable filter applies to handle-based values.
			bool used = m_LL.Core.LlPrintIsVariableUsed(name);
			if(used)
				m_LL.Core.LlDefineVariableExtHandle(name, value, fieldType);
		}
	}

	/// <summary>
	/// Supports simple iteration over a VariableCollection.
	/// </summary>
	public class VariableEnumerator : ElementBaseEnumerator
	{
		internal VariableEnumerator(ListLabel ll, IDictionary values) : base(ll, values) {}

		/// <summary>
		/// Gets the Variable in the VariableCollection at the current position of the enumerator.
		/// </summary>
		public override Element Current
		{
			get
			{
				// A new Variable is built on every access, so two reads of Current give distinct
				// objects.
				return new Variable(m_LL, Name, Value);
			}
		}
	}

	/// <summary>
	/// Represents a variable of the job.
	/// </summary>
	public class Variable : Element
	{
		internal Variable(ListLabel ll, string name, object value) : base(ll, name, value) {}

		/// <summary>
		/// Determines whether the variable is being used by the report.
		/// </summary>
		/// <returns>true if the variable is used, otherwise false.</returns>
		public override bool IsUsed()
		{
			// Queries the engine on each call, so the result follows the current layout and is not
			// cached.
			return m_LL.Core.LlPrintIsVariableUsed(m_Name);
		}
	}
}
