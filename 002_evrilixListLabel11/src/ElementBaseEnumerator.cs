using System.Collections;
namespace evrilix.ListLabel11 {
	/// <summary>
	/// Abstract base class for ElementEnumerator and ChartFieldEnumerator
	/// </summary>
	public abstract class ElementBaseEnumerator : IDictionaryEnumerator, IEnumerator {
		protected ListLabel m_LL;
		protected IDictionaryEnumerator m_Enumerator;
		/// <summary>
		/// This wraps the Hashtable's own enumerator, so entries come in hash order, not insertion
		/// order. Changing the collection during enumeration makes MoveNext throw.
		/// </summary>
		internal ElementBaseEnumerator(ListLabel ll, System.Collections.IDictionary values) {
			m_LL = ll;
			m_Enumerator = values.GetEnumerator();
		}
		object IEnumerator.Current {
			get {
				// The non-generic Current returns the Element built by the derived class.
				return Current;
			}
		}
		/// <summary>
		/// Represents the currently selected element as DictionaryEntry object
		/// </summary>
		DictionaryEntry IDictionaryEnumerator.Entry {
			get {
				return m_Enumerator.Entry;
			}
		}
		/// <summary>
		/// Represents the currently selected element as an object.
		/// </summary>
		object IDictionaryEnumerator.Key {
			get {
				return m_Enumerator.Key;
			}
		}
		/// <summary>
		/// The Name of the currently selected element
		/// </summary>
		public string Name {
			get {
				// Names always enter as strings through Add, so ToString() returns the element
				// name.
				return m_Enumerator.Key.ToString();
			}
		}
		/// <summary>
		/// The Value of the currently selected element
		/// </summary>
		public object Value {
			get {
				return	m_Enumerator.Value;
			}
		}
		/// <summary>
		/// Advances the enumerator to the next element of the collection.
		/// </summary>
		/// <returns>True if the enumerator was successfully advanced to the next element. 
		/// False if the enumerator has reached the end of the collection</returns>
		public bool MoveNext() {
			return m_Enumerator.MoveNext();
		}
		/// <summary>
		/// Sets the enumerator to its initial position, which is before the first element in the collection.
		/// </summary>
		public void Reset() {
			m_Enumerator.Reset();
		}
		/// <summary>
		/// Gets the current element in the Element or the ChartFieldEnumerator.
		/// </summary>
		public abstract Element Current {
			get;
		}
	}
}
