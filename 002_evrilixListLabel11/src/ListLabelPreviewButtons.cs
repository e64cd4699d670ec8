using System.ComponentModel;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// States of the toolbar buttons of a ListLabelPreviewControl. The control answers the
	/// viewer's button state requests from these properties. Setting a property only stores the
	/// state; call ListLabelPreviewControl.RefreshToolbar to show the change.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ListLabelPreviewButtons
	{
		private ListLabelPreviewControl m_Control;
		private LlViewerButtonState m_ZoomTimes2 = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_ZoomRevert = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_GotoFirst = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_GotoLast = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_GotoPrev = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_GotoNext = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_ZoomReset = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_PrintCurrentPage = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_PrintAllPages = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_Exit = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_SendTo = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_SaveAs = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_PrintToFax = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_ZoomCombo = LlViewerButtonState.Enabled;
		private LlViewerButtonState m_PageRange = LlViewerButtonState.Enabled;

		/// <summary>
		/// Creates the button states of the given preview control, all Enabled.
		/// </summary>
		public ListLabelPreviewButtons(ListLabelPreviewControl control)
		{
			m_Control = control;
		}

		/// <summary>
		/// State of the zoom in (times 2) button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the zoom in (times 2) button.")]
		public LlViewerButtonState ZoomTimes2
		{
			get
			{
				return m_ZoomTimes2;
			}
			set
			{
				m_ZoomTimes2 = value;
			}
		}

		/// <summary>
		/// State of the zoom revert button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the zoom revert button.")]
		public LlViewerButtonState ZoomRevert
		{
			get
			{
				return m_ZoomRevert;
			}
			set
			{
				m_ZoomRevert = value;
			}
		}

		/// <summary>
		/// State of the go to first page button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the go to first page button.")]
		public LlViewerButtonState GotoFirst
		{
			get
			{
				return m_GotoFirst;
			}
			set
			{
				m_GotoFirst = value;
			}
		}

		/// <summary>
		/// State of the go to last page button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the go to last page button.")]
		public LlViewerButtonState GotoLast
		{
			get
			{
				return m_GotoLast;
			}
			set
			{
				m_GotoLast = value;
			}
		}

		/// <summary>
		/// State of the go to previous page button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the go to previous page button.")]
		public LlViewerButtonState GotoPrev
		{
			get
			{
				return m_GotoPrev;
			}
			set
			{
				m_GotoPrev = value;
			}
		}

		/// <summary>
		/// State of the go to next page button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the go to next page button.")]
		public LlViewerButtonState GotoNext
		{
			get
			{
				return m_GotoNext;
			}
			set
			{
				m_GotoNext = value;
			}
		}

		/// <summary>
		/// State of the zoom reset button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the zoom reset button.")]
		public LlViewerButtonState ZoomReset
		{
			get
			{
				return m_ZoomReset;
			}
			set
			{
				m_ZoomReset = value;
			}
		}

		/// <summary>
		/// State of the print current page button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the print current page button.")]
		public LlViewerButtonState PrintCurrentPage
		{
			get
			{
				return m_PrintCurrentPage;
			}
			set
			{
				m_PrintCurrentPage = value;
			}
		}

		/// <summary>
		/// State of the print all pages button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the print all pages button.")]
		public LlViewerButtonState PrintAllPages
		{
			get
			{
				return m_PrintAllPages;
			}
			set
			{
				m_PrintAllPages = value;
			}
		}

		/// <summary>
		/// State of the exit button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the exit button.")]
		public LlViewerButtonState Exit
		{
			get
			{
				return m_Exit;
			}
			set
			{
				m_Exit = value;
			}
		}

		/// <summary>
		/// State of the send to button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the send to button.")]
		public LlViewerButtonState SendTo
		{
			get
			{
				return m_SendTo;
			}
			set
			{
				m_SendTo = value;
			}
		}

		/// <summary>
		/// State of the save as button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the save as button.")]
		public LlViewerButtonState SaveAs
		{
			get
			{
				return m_SaveAs;
			}
			set
			{
				m_SaveAs = value;
			}
		}

		/// <summary>
		/// State of the print to fax button.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the print to fax button.")]
		public LlViewerButtonState PrintToFax
		{
			get
			{
				return m_PrintToFax;
			}
			set
			{
				m_PrintToFax = value;
			}
		}

		/// <summary>
		/// State of the zoom combo box.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the zoom combo box.")]
		public LlViewerButtonState ZoomCombo
		{
			get
			{
				return m_ZoomCombo;
			}
			set
			{
				m_ZoomCombo = value;
			}
		}

		/// <summary>
		/// State of the page range field.
		/// </summary>
		[DefaultValue(LlViewerButtonState.Enabled)]
		[Description("State of the page range field.")]
		public LlViewerButtonState PageRange
		{
			get
			{
				return m_PageRange;
			}
			set
			{
				m_PageRange = value;
			}
		}
	}
}
