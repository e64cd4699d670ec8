namespace evrilix.ListLabel11
{
	/// <summary>
	/// see List &amp; Label manual
	/// </summary>
	public abstract class Element
	{
		#region private vars ----------
		/// <summary>
		/// Set once by the internal constructor and never null-checked; IsUsed in ChartField
		/// dereferences it, so an element built with a null engine fails only when queried.
		/// </summary>
		protected ListLabel m_LL;
		protected string m_Name;
		protected object m_Value;
		#endregion

		#region public methods --------------
		#region overridables
		public abstract bool IsUsed();
		#endregion
		#endregion

		#region private methods --------------------
		/// <summary>
		/// Hidden so every element must be created through the internal constructor, which keeps
		/// construction inside this assembly.
		/// </summary>
		private Element() { }
		#endregion

		#region internal methods ------------------
		internal Element(ListLabel ll, string name, object value)
		{
			m_LL = ll;
			m_Name = name;
			m_Value = value;
		}
		#endregion

		#region properties ------------------------
		/// <summary>
		/// See List &amp; Label manual, chapter "LlPrint"
		/// </summary>
		public string Name { get { return m_Name; } }


		/// <summary>
		/// See List &amp; Label manual, chapter "LlPrint"
		/// </summary>
		public object Value { get { return m_Value; } }
		#endregion

	}

	/// <summary>
	/// Describes a chart field
	/// </summary>
	public class ChartField : Element
	{

		#region internal methods ------------------
		internal ChartField(ListLabel ll, string name, object value) : base(ll, name, value)
		{ }
		#endregion

		#region overriden public methods --------------
		/// <summary>
		/// See List &amp; Label manual
		/// </summary>
		public override bool IsUsed()
		{
			// Asks the engine on every call rather than caching, so the answer follows the layout
			// currently being printed.
			return m_LL.Core.LlPrintIsChartFieldUsed(m_Name);
		}
		#endregion
	}

}
