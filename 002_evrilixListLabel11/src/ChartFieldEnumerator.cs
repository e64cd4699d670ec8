using System.Collections;
namespace evrilix.ListLabel11 {
	/// <summary>
	/// ChartFieldEnumerator enables to use the foreach-syntax.
	/// </summary>
	public class ChartFieldEnumerator : ElementBaseEnumerator {
		/// <summary>
		/// Creates a new instance of ChartFieldEnumerator
		/// </summary>
		/// <param name="ll">The ListLabel-Instance</param>
		/// <param name="values">Instance of ChartFieldCollection</param>
		internal ChartFieldEnumerator(ListLabel ll, System.Collections.IDictionary values) : base(ll, values) {
		}
		/// <summary>
		/// Gets the current element in the ElementEnumerator.
		/// </summary>
		/// <value>A ChartField Instance</value>
		public override Element Current {
			get {
				// A new ChartField is built on every read, so two reads give distinct objects with
				// the same name and value.
				return new ChartField(m_LL, Name, Value);
			}
		}
	}
}
