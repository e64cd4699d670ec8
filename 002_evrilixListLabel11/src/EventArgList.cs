using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace evrilix.ListLabel11
{
	// ------------------------------------------------
	// define elements
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.DefineElements"/>
	/// </summary>
	public class DefineElementsEventArgs : EventArgs
	{
		private object _UserData;
		private bool _IsDesignMode;
		private int _ProgressPercent;
		private bool _IsLastRecord;
		private bool _ResetProjectState;


		/// <summary/>
		public DefineElementsEventArgs(
			object userData,
			bool isDesignMode,
			int progressPercent,
			bool isLastRecord,
			bool resetProjectState)
		{
			_UserData = userData;
			_IsDesignMode = isDesignMode;
			_ProgressPercent = progressPercent;
			_IsLastRecord = isLastRecord;
			_ResetProjectState = resetProjectState;
		}

		/// <summary/>
		public object UserData { get { return _UserData; } }

		/// <summary/>
		public bool IsDesignMode { get { return _IsDesignMode; } }

		/// <summary>
		/// The UI is updated based on this value
		/// </summary>
		public int ProgressPercent
		{
			get { return _ProgressPercent; }
			set { _ProgressPercent = value; }
		}

		/// <summary/>
		public bool IsLastRecord
		{
			get { return _IsLastRecord; }
			set { _IsLastRecord = value; }
		}

		/// <summary>
		/// Restarts the project. Must only be called in the last record.
		/// </summary>
		public bool ResetProjectState
		{
			get { return _ResetProjectState; }
			set { _ResetProjectState = value; }
		}
	}


	// ------------------------------------------------
	// user objects
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.DrawUserObject"/>
	/// </summary>
	public class DrawUserObjectEventArgs : EventArgs, IDisposable
	{
		private LlDrawUserObj _CallbackData;
		private Graphics _Graphics;


		/// <summary/>
		public DrawUserObjectEventArgs(LlDrawUserObj callbackData)
		{
			_CallbackData = callbackData;
			// The Graphics is built over the device context handed in by the callback, so it is
			// only valid while the callback is running.
			_Graphics = GDIPlusHelper.GetGraphicsFromhDC((IntPtr)callbackData.hPaintDC);
		}

		/// <summary/>
		public void Dispose()
		{
			_Graphics.Dispose();
		}

		/// <summary/>
		public string Name { get { return _CallbackData.pszName; } }

		/// <summary/>
		public string Parameters { get { return _CallbackData.pszParameters; } }

		/// <summary/>
		public string Contents { get { return _CallbackData.pszContents; } }

		/// <summary/>
		public Graphics Graphics { get { return _Graphics; } }

		/// <summary/>
		public Rectangle ClipRectangle { get { return (Rectangle)_CallbackData.rcPaint; } }

		/// <summary/>
		public LlDrawUserObj CallbackData { get { return _CallbackData; } }

	}

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.EditUserObject"/>
	/// </summary>
	public class EditUserObjectEventArgs : EventArgs
	{
		private LlEditUserObj _CallbackData;

		/// <summary/>
		public EditUserObjectEventArgs(LlEditUserObj callbackData)
		{
			_CallbackData = callbackData;
		}

		/// <summary/>
		public string Name { get { return _CallbackData.pszName; } }

		/// <summary/>
		public string Parameters
		{
			get
			{
				return _CallbackData.pszParameters;
			}
			// The setter writes into the callback structure held here, which is how an edited
			// parameter string is passed back.
			set
			{
				_CallbackData.pszParameters = value;
			}
		}

		/// <summary/>
		public IWin32Window DesignerWindow { get { return new DesignerWindow((IntPtr)_CallbackData.hWnd); } }

		/// <summary/>
		public LlEditUserObj CallbackData { get { return _CallbackData; } }
	}
	
	
	// ------------------------------------------------
	// help and menus
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.ShowHelp"/>
	/// </summary>
	public class ShowHelpEventArgs : EventArgs
	{
		private LlHelpType _HelpType;
		private int _ContextId;
		private bool _IsProcessed;
		private IWin32Window _DesignerWindow;


		/// <summary/>
		public ShowHelpEventArgs(LlHelpType helpType, int contextId, IWin32Window designerWindow)
		{
			_HelpType = helpType;
			_ContextId = contextId;
			_DesignerWindow = designerWindow;
		}

		/// <summary/>
		public LlHelpType HelpType { get { return this._HelpType; } }

		/// <summary/>
		public int ContextId { get { return this._ContextId; } }

		/// <summary>
		/// Is true if the object has displayed the topic. If false List & Label displays the topic.
		/// </summary>
		public bool IsProcessed
		{
			get { return _IsProcessed; }
			set { this._IsProcessed = value; }
		}

		/// <summary/>
		public IWin32Window DesignerWindow { get { return _DesignerWindow; } }
   }
   
  /// <summary>
  /// Arguments for EventHandler <see cref="ListLabel.EnableMenu"/>
  /// </summary>
  public class EnableMenuEventArgs : EventArgs
  {
    IntPtr _Handle;
    private IWin32Window _DesignerWindow;

    /// <summary/>
    public EnableMenuEventArgs(IntPtr handle, IWin32Window designerWindow)
    {
      _Handle = handle; 
      _DesignerWindow = designerWindow;
    }

    /// <summary/>
    public IntPtr Handle { get { return this._Handle; } }

    /// <summary/>
    public IWin32Window DesignerWindow { get { return this._DesignerWindow; } }
  }
  
  /// <summary>
  /// Arguments for EventHandler <see cref="ListLabel.ModifyMenu"/>
  /// </summary>
  public class ModifyMenuEventArgs : EventArgs
  {
    IntPtr _Handle;
    private IWin32Window _DesignerWindow;

    /// <summary/>
    public ModifyMenuEventArgs(IntPtr handle, IWin32Window designerWindow)
    {
      _Handle = handle; 
      _DesignerWindow = designerWindow;
    }

    /// <summary/>
    public IntPtr Handle { get { return this._Handle; } }

    /// <summary/>
    public IWin32Window DesignerWindow { get { return this._DesignerWindow; } }
  }
  
  /// <summary>
  /// Arguments for EventHandler <see cref="ListLabel.SelectMenu"/>
  /// </summary>
  public class SelectMenuEventArgs : EventArgs
  {
    int _menuID;
    private bool _IsProcessed;
    private IWin32Window _DesignerWindow;

    /// <summary/>
    public SelectMenuEventArgs(int menuID, IWin32Window designerWindow)
    {
      _menuID = menuID; 
      _DesignerWindow = designerWindow;
    }

    /// <summary/>
    public int MenuID { get { return this._menuID; } }

	/// <summary>
	/// Is true if the object has processed the command.
	/// If false List & Label processes the command and closes the designer window.
	/// </summary>
    public bool IsProcessed
    {
      get { return _IsProcessed; }
      set { this._IsProcessed = value; }
    }

    /// <summary/>
    public IWin32Window DesignerWindow { get { return this._DesignerWindow; } }
  }
  

	// ------------------------------------------------
	// viewer buttons
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.ViewerButtonState"/>
	/// </summary>
	public class ViewerButtonStateEventArgs : EventArgs
	{
		private int _Id;
		private LlViewerButtonState _State;
		private IWin32Window _ViewerWindow;


		/// <summary/>
		public ViewerButtonStateEventArgs(int id, LlViewerButtonState state, IWin32Window viewerWindow)
		{
			_Id = id;
			_State = state;
			_ViewerWindow = viewerWindow;
		}

		/// <summary/>
		public int Id { get { return _Id; } }

		/// <summary/>
		public LlViewerButtonState State
		{
			// Writable so a handler can change the button state before the viewer applies it.
			get { return _State; }
			set { _State = value; }
		}

		/// <summary/>
		public IWin32Window ViewerWindow { get { return _ViewerWindow; } }
	}

	/// <summary/>
	public class ViewerButtonClickedEventArgs : EventArgs
	{
		private int _Id;
		private bool _IsProcessed;
		private IWin32Window _ViewerWindow;


		/// <summary/>
		public ViewerButtonClickedEventArgs(int id, IWin32Window viewerWindow)
		{
			_Id = id;
			_ViewerWindow = viewerWindow;
		}

		/// <summary/>
		public int Id { get { return _Id; } }

		/// <summary>
		/// Is true if the object has processed the command.
		/// If false List & Label processes the command.
		/// </summary>
		public bool IsProcessed
		{
			get { return _IsProcessed; }
			set { _IsProcessed = value; }
		}

		/// <summary/>
		public IWin32Window ViewerWindow { get { return _ViewerWindow; } }
	}


	// ------------------------------------------------
	// variable help text and expression errors
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.VariableHelpText"/>
	/// </summary>
	public class VariableHelpTextEventArgs : EventArgs
	{
		private string _Name;
		private string _HelpText;


		/// <summary/>
		public VariableHelpTextEventArgs(string name)
		{
			_Name = name;
			// Starts as an empty string rather than null, so callers that read it without a
			// handler still get a string.
			_HelpText = "";
		}

		/// <summary/>
		public string Name { get { return _Name; } }

		/// <summary/>
		public string HelpText
		{
			get { return _HelpText; }
			set { _HelpText = value; }
		}
	}

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.ExpressionError"/>
	/// </summary>
	public class ExpressionErrorEventArgs : EventArgs
	{
		private string _ErrorText;


		/// <summary/>
		public ExpressionErrorEventArgs(string errorText)
		{
			_ErrorText = errorText;
		}

		/// <summary/>
		public string ErrorText { get { return _ErrorText; } }
	}


	// ------------------------------------------------
	// evaluate
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.Evaluate"/>
	/// </summary>
	public class EvaluateEventArgs : EventArgs
	{
		private LlExtFct _CallbackData;


		/// <summary/>
		public EvaluateEventArgs(LlExtFct callbackData)
		{
			_CallbackData = callbackData;
		}

		/// <summary/>
		public LlExtFct CallbackData { get { return _CallbackData; } }

		/// <summary/>
		public string Contents { get { return _CallbackData.pszContents; } }

		/// <summary/>
		public bool Evaluate { get { return _CallbackData.bEvaluate; } }

		/// <summary/>
		public string NewValue
		{
			// NewValue, HasError and ErrorText all write straight into the callback structure,
			// which is how the handler returns its result.
			get { return _CallbackData.szNewValue; }
			set { _CallbackData.szNewValue = value; }
		}

		/// <summary/>
		public bool HasError
		{
			get { return _CallbackData.bError; }
			set { _CallbackData.bError = value; }
		}

		/// <summary/>
		public string ErrorText
		{
			get { return _CallbackData.szError; }
			set { _CallbackData.szError = value; }
		}
	}


	// ------------------------------------------------
	// device context properties
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.ChangeDCPropertiesCreate"/>
	/// </summary>
	public class ChangeDCPropertiesCreateEventArgs : EventArgs
	{
		private LlPrinter _CallbackData;


		/// <summary/>
		public ChangeDCPropertiesCreateEventArgs(LlPrinter callbackData)
		{
			_CallbackData = callbackData;
		}

		/// <summary/>
		public LlPrinter CallbackData { get { return _CallbackData; } }

		/// <summary/>
		public IntPtr Handle
		{
			get { return (IntPtr)_CallbackData.hDC; }
			// The handle is stored in a 32-bit int field of the callback structure.
			set { _CallbackData.hDC = (int)value; }
		}
	}

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.ChangeDCPropertiesPage"/>
	/// </summary>
	public class ChangeDCPropertiesPageEventArgs : EventArgs
	{
		private LlPrinter _CallbackData;


		/// <summary/>
		public ChangeDCPropertiesPageEventArgs(LlPrinter callbackData)
		{
			_CallbackData = callbackData;
		}

		/// <summary/>
		public LlPrinter CallbackData { get { return _CallbackData; } }

		/// <summary/>
		public IntPtr Handle
		{
			get { return (IntPtr)_CallbackData.hDC; }
			set { _CallbackData.hDC = (int)value; }
		}
	}

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.ChangeDCPropertiesDoc"/>
	/// </summary>
	public class ChangeDCPropertiesDocEventArgs : EventArgs
	{
		private LlPrinter _CallbackData;


		/// <summary/>
		public ChangeDCPropertiesDocEventArgs(LlPrinter callbackData)
		{
			_CallbackData = callbackData;
		}

		/// <summary/>
		public LlPrinter CallbackData { get { return _CallbackData; } }

		/// <summary/>
		public IntPtr Handle
		{
			get { return (IntPtr)_CallbackData.hDC; }
			set { _CallbackData.hDC = (int)value; }
		}
	}


	// ------------------------------------------------
	// info meter
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.InfoMeter"/>
	/// </summary>
	public class InfoMeterEventArgs : EventArgs
	{
		private LlMeterInfo _CallbackData;


		/// <summary/>
		public InfoMeterEventArgs(LlMeterInfo callbackData)
		{
			_CallbackData = callbackData;
		}

		/// <summary/>
		public LlMeterInfo CallbackData { get { return _CallbackData; } }

		/// <summary/>
		public IWin32Window DesignerWindow { get { return new DesignerWindow((IntPtr)_CallbackData.hWnd); } }

		/// <summary/>
		public LlMeterJob JobType { get { return (LlMeterJob)_CallbackData.nJob; } }

		/// <summary/>
		public int CurrentObject { get { return _CallbackData.nCurrent; } }

		/// <summary/>
		public int ObjectCount { get { return _CallbackData.nTotal; } }

		/// <summary>
		/// The progress meter is computed here automatically.
		/// </summary>
		public int ProgressPercent { get { return (ObjectCount == 0) ? 0 : (int)(100L * CurrentObject / ObjectCount); } }
	}


	// ------------------------------------------------
	// table lines and fields
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.DrawTableLine"/>
	/// </summary>
	public class DrawTableLineEventArgs : EventArgs, IDisposable
	{
		private LlTableLine _CallbackData;
		private Graphics _Graphics;


		/// <summary/>
		public DrawTableLineEventArgs(LlTableLine callbackData)
		{
			_CallbackData = callbackData;
			// As with the other drawing events, the Graphics wraps the callback's device context
			// and must be disposed before the callback returns.
			_Graphics = GDIPlusHelper.GetGraphicsFromhDC((IntPtr)callbackData.hPaintDC);
		}

		/// <summary/>
		public void Dispose()
		{
			_Graphics.Dispose();
		}

		/// <summary/>
		public Graphics Graphics { get { return _Graphics; } }

		/// <summary/>
		public Rectangle ClipRectangle
		{
			get
			{
				return (Rectangle)_CallbackData.rcPaint;
			}
		}

		/// <summary/>
		public LlTableLineType LineType { get { return (LlTableLineType)_CallbackData.nType; } }

		/// <summary/>
		public int PageLineIndex { get { return _CallbackData.nPageLine; } }

		/// <summary/>
		public int LineIndex { get { return _CallbackData.nLine; } }

		/// <summary/>
		public bool IsZebra { get { return _CallbackData.bZebra; } }

		/// <summary/>
		public LlTableLine CallbackData { get { return _CallbackData; } }

        /// <summary/>
        public int LineDefinitionIndex { get { return _CallbackData.nLineDef; } }
	}

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.DrawTableField"/>
	/// </summary>
	public class DrawTableFieldEventArgs : EventArgs, IDisposable
	{
		private LlTableField _CallbackData;
		private Graphics _Graphics;


		/// <summary/>
		public DrawTableFieldEventArgs(LlTableField callbackData)
		{
			_CallbackData = callbackData;
			_Graphics = GDIPlusHelper.GetGraphicsFromhDC((IntPtr)callbackData.hPaintDC);
		}

		/// <summary/>
		public void Dispose()
		{
			_Graphics.Dispose();
		}

		/// <summary/>
		public Graphics Graphics { get { return _Graphics; } }

		/// <summary/>
		public Rectangle ClipRectangle { get { return (Rectangle)_CallbackData.rcPaint; } }

		/// <summary/>
		public LlTableLineType LineType { get { return (LlTableLineType)_CallbackData.nType; } }

		/// <summary/>
		public int FieldIndex { get { return _CallbackData.nIndex; } }

		/// <summary/>
		public int LineDefinition { get { return _CallbackData.nLineDef; } }

		/// <summary/>
		public Rectangle Spacing { get { return (Rectangle)_CallbackData.rcSpacing; } }

		/// <summary/>
		public LlTableField CallbackData { get { return _CallbackData; } }
	}


	// ------------------------------------------------
	// project, page and object drawing
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.DrawProject"/>
	/// </summary>
	public class DrawProjectEventArgs : EventArgs, IDisposable
	{
		private LlProjectStruct _CallbackData;
		private Graphics _Graphics;


		/// <summary/>
		public DrawProjectEventArgs(LlProjectStruct callbackData)
		{
			_CallbackData = callbackData;
			_Graphics = GDIPlusHelper.GetGraphicsFromhDC((IntPtr)callbackData.hPaintDC);
		}

		/// <summary/>
		public void Dispose()
		{
			_Graphics.Dispose();
		}

		/// <summary/>
		public Graphics Graphics { get { return _Graphics; } }

		/// <summary/>
		public Rectangle ClipRectangle { get { return (Rectangle)_CallbackData.rcPaint; } }

		/// <summary/>
		public bool IsBeforePaint { get { return _CallbackData.bPreDraw; } }

		/// <summary/>
		public bool IsDesignerPreview { get { return _CallbackData.bDesignerPreview; } }

		/// <summary/>
		public LlProjectStruct CallbackData { get { return _CallbackData; } }
	}

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.DrawPage"/>
	/// </summary>
	public class DrawPageEventArgs : EventArgs, IDisposable
	{
		private LlPage _CallbackData;
		private Graphics _Graphics;


		/// <summary/>
		public DrawPageEventArgs(LlPage callbackData)
		{
			_CallbackData = callbackData;
			_Graphics = GDIPlusHelper.GetGraphicsFromhDC((IntPtr)callbackData.hPaintDC);
		}

		/// <summary/>
		public void Dispose()
		{
			_Graphics.Dispose();
		}

		/// <summary/>
		public Graphics Graphics { get { return _Graphics; } }

		/// <summary/>
		public bool IsBeforePaint { get { return _CallbackData.bPreDraw; } }

		/// <summary/>
		public bool IsDesignerPreview { get { return _CallbackData.bDesignerPreview; } }

		/// <summary/>
		public LlPage CallbackData { get { return _CallbackData; } }
	}

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.DrawObject"/>
	/// </summary>
	public class DrawObjectEventArgs : EventArgs, IDisposable
	{
		private LlObject _CallbackData;
		/// <summary>
		/// This value is not part of the callback structure; it starts false and is read back by
		/// the caller after the handler has run.
		/// </summary>
		private bool _HideObject;
		private Graphics _Graphics;


		/// <summary/>
		public DrawObjectEventArgs(LlObject callbackData)
		{
			_CallbackData = callbackData;
			_Graphics = GDIPlusHelper.GetGraphicsFromhDC((IntPtr)callbackData.hPaintDC);
		}

		/// <summary/>
		public void Dispose()
		{
			_Graphics.Dispose();
		}

		/// <summary/>
		public Graphics Graphics { get { return _Graphics; } }

		/// <summary/>
		public Rectangle ClipRectangle
		{
			get { return (Rectangle)_CallbackData.rcPaint; }
			// The setter writes the rectangle back into the callback structure as a RECT.
			set { _CallbackData.rcPaint = (RECT)value; }
		}

		/// <summary/>
		public LlObjectType ObjectType { get { return (LlObjectType)_CallbackData.nType; } }

		/// <summary/>
		public string Name { get { return _CallbackData.pszName; } }

		/// <summary/>
		public bool IsBeforePaint { get { return _CallbackData.bPreDraw; } }

		/// <summary/>
		public bool HideObject
		{
			get { return _HideObject; }
			set { _HideObject = value; }
		}

		/// <summary/>
		public LlObject CallbackData { get { return _CallbackData; } }
	}


	// ------------------------------------------------
	// host printer
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.HostPrinter"/>
	/// </summary>
	public class HostPrinterEventArgs : EventArgs
	{
		private LlPrinter _CallbackData;
		/// <summary>
		/// Kept separately from the callback structure and starts at zero; the handler sets it and
		/// the caller reads it back.
		/// </summary>
		private int m_ResultValue;


		/// <summary/>
		public HostPrinterEventArgs(LlPrinter callbackData)
		{
			_CallbackData = callbackData;
		}

		/// <summary/>
		public bool IsFirstPage { get { return _CallbackData.bFirst; } }

		/// <summary/>
		public bool IsPhysicalPage { get { return _CallbackData.bPhysPage; } }

		/// <summary/>
		public int CommandId { get { return _CallbackData.nCmd; } }

		/// <summary/>
		public IntPtr Handle { get { return (IntPtr)_CallbackData.hWnd; } }

		/// <summary/>
		public IntPtr DC
		{
			get { return (IntPtr)_CallbackData.hDC; }
			// The handle is stored as a 32-bit int in the callback structure.
			set { _CallbackData.hDC = (int)value; }
		}

		/// <summary/>
		public short Orientation
		{
			get { return _CallbackData.nOrientation; }
			set { _CallbackData.nOrientation = value; }
		}

		/// <summary/>
		public int PaperFormat
		{
			get { return _CallbackData.nPaperFormat; }
			set { _CallbackData.nPaperFormat = value; }
		}

		/// <summary/>
		public int PaperSizeX
		{
			get { return _CallbackData.xPaperSize; }
			set { _CallbackData.xPaperSize = value; }
		}

		/// <summary/>
		public int PaperSizeY
		{
			get { return _CallbackData.yPaperSize; }
			set { _CallbackData.yPaperSize = value; }
		}

		/// <summary/>
		public int UniqueNumber { get { return _CallbackData.nUniqueNumber; } }

		/// <summary/>
		public int UniqueNumberCompare { get { return _CallbackData.nUniqueNumberCompare; } }

		/// <summary/>
		public int ResultValue
		{
			get { return m_ResultValue; }
			set { m_ResultValue = value; }
		}

		/// <summary/>
		public LlPrinter CallbackData { get { return _CallbackData; } }
	}


	// ------------------------------------------------
	// auto define element
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.AutoDefineElement"/>
	/// </summary>
	public class AutoDefineElementEventArgs : EventArgs
	{
		private bool _IsDesignMode;
		private string _Name;
		private object _Value;
		private bool _Suppress;
		private int _ProgressPercent;


		/// <summary/>
		public AutoDefineElementEventArgs(bool isDesignMode, string name, object value, int progressPercent)
		{
			_IsDesignMode = isDesignMode;
			_Name = name;
			_Value = value;
			_ProgressPercent = progressPercent;
		}

		/// <summary/>
		public bool IsDesignMode { get { return _IsDesignMode; } }

		/// <summary/>
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary/>
		public object Value
		{
			get { return _Value; }
			set { _Value = value; }
		}

		/// <summary/>
		public bool Suppress
		{
			get { return _Suppress; }
			set { _Suppress = value; }
		}

		/// <summary/>
		public int ProgressPercent
		{
			get { return _ProgressPercent; }
			set { _ProgressPercent = value; }
		}
	}


	// ------------------------------------------------
	// auto define new line
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.AutoDefineNewLine"/>
	/// </summary>
	public class AutoDefineNewLineEventArgs : EventArgs
	{
		private bool _IsDesignMode;

		/// <summary/>
		public AutoDefineNewLineEventArgs(bool isDesignMode)
		{
			_IsDesignMode = isDesignMode;
		}

		/// <summary/>
		public bool IsDesignMode { get { return _IsDesignMode; } }
	}


	// ------------------------------------------------
	// auto define new page
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.AutoDefineNewPage"/>
	/// </summary>
	public class AutoDefineNewPageEventArgs : EventArgs
	{
		private bool _IsDesignMode;

		/// <summary/>
		public AutoDefineNewPageEventArgs(bool isDesignMode)
		{
			_IsDesignMode = isDesignMode;
		}

		/// <summary/>
		public bool IsDesignMode { get { return _IsDesignMode; } }
	}


	// ------------------------------------------------
	// print job info
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.PrintJobInfo"/>
	/// </summary>
	public class PrintJobInfoEventArgs : EventArgs
	{
		private LlPrintJobInfo _CallbackData;


		/// <summary/>
		public PrintJobInfoEventArgs(LlPrintJobInfo callbackData)
		{
			_CallbackData = callbackData;
		}

		/// <summary>
		/// List & Label specific ID.
		/// </summary>
		public int LlJobID { get { return _CallbackData.hJob; } }

		/// <summary>
		/// Spooler specific id.
		/// On Windows: Index of the job in the internal List & Label queue
		/// On Linux: CUPS job id.
		/// </summary>
		public int JobID { get { return _CallbackData.nJobID; } }

		/// <summary>
		/// Job status as defined by the print spooler (or similar) system.
		/// </summary>
		public int JobStatus { get { return _CallbackData.nJobStatus; } }

		/// <summary>
		/// Name of the printer.
		/// </summary>
		public string DeviceName { get { return _CallbackData.sDeviceName; } }
	}


	// ------------------------------------------------
	// auto define data item
	// ------------------------------------------------

	/// <summary>
	/// Arguments for EventHandler <see cref="ListLabel.AutoDefineDataItem"/>
	/// </summary>
	public class AutoDefineDataItemEventArgs : EventArgs
	{
		private string m_sTableName;
		private bool m_bSuppress;
		private string m_sName;
		private string m_sDisplayName;


		/// <summary/>
		public AutoDefineDataItemEventArgs(string TableName, string Name, string DisplayName)
		{
			m_sTableName = TableName;
			m_sName = Name;
			m_sDisplayName = DisplayName;
		}

		/// <summary/>
		public bool Suppress
		{
			get { return m_bSuppress; }
			set { m_bSuppress = value; }
		}

		/// <summary/>
		public string Name { get { return m_sName; } }

		/// <summary/>
		public string DisplayName
		{
			get { return m_sDisplayName; }
			set { m_sDisplayName = value; }
		}

		/// <summary/>
		public string TableName { get { return m_sTableName; } }
	}


	#region Window Helper
	/// <summary>
	/// Represents the List &amp; Label Designer Window.
	/// </summary>
	public class DesignerWindow : IWin32Window
	{
		IntPtr _Handle;

		[DllImport("user32", CallingConvention = CallingConvention.StdCall)]
		[System.Security.SuppressUnmanagedCodeSecurity()]
		private static extern int GetActiveWindow();

		/// <summary>
		/// Takes whichever window is active on the calling thread at construction time. The handle
		/// is not refreshed afterwards.
		/// </summary>
		internal DesignerWindow()
		{
			_Handle = (IntPtr)GetActiveWindow();
		}

		internal DesignerWindow(IntPtr handle)
		{
			_Handle = handle;
		}

		/// <summary>
		/// Gets the handle to the window represented by the implementer.
		/// </summary>
		public IntPtr Handle { get { return _Handle; } }
	}


	/// <summary>
	/// Represents the List &amp; Label Viewer Window.
	/// </summary>
	public class ViewerWindow : IWin32Window
	{
		IntPtr _Handle;

		[DllImport("user32", CallingConvention = CallingConvention.StdCall)]
		[System.Security.SuppressUnmanagedCodeSecurity()]
		private static extern int GetActiveWindow();

		/// <summary>
		/// Same as DesignerWindow(): the active window is captured once, at construction.
		/// </summary>
		internal ViewerWindow()
		{
			_Handle = (IntPtr)GetActiveWindow();
		}

		/// <summary>
		/// Gets the handle to the window represented by the implementer.
		/// </summary>
		public IntPtr Handle { get { return _Handle; } }
	}
	#endregion
}
