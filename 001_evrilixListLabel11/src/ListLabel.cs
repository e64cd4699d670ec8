using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Data;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using evrilix.ListLabel11.Design;
using System.Collections.Specialized;

namespace evrilix.ListLabel11
{
    /// <summary>
	/// The core base class of the component
	/// <list type="DefineFields">
	/// <item>Adding fields to the DataSource of your database</item>
	/// <item>Add calculated fields</item>
	/// <item>Pass schemas to the report e.g. to use subreports</item>
	/// <item>Join fieldsets to build aggregate reports</item>
	/// <item>Perform lookups/ Substitutions</item>
	/// </list>
	/// <list type="Methods">
	/// <item>Design</item>
	/// <item>Print</item>
	/// <item>Evaluate expressions</item>
	/// <item>Preview</item>
	/// </list>
	/// </summary>
	/// <example>
	/// Example project: The fastest way to print is this:
	/// <code>
	/// using System;
	/// using System.Collections.Generic;
	/// using System.ComponentModel;
	/// using System.Windows.Forms;
	/// using System.Data;
	/// using System.Data.SqlClient;
	/// using evrilix.ListLabel11;
	/// 
	/// 
	/// namespace MyApplication
	/// {
	///     public partial class PrintForm : Form
	///     {
	///         public PrintForm()
	///         {
	///             InitializeComponent();
	///             listLabel_ClearCache.DefineFields += new EventHandler(listLabel_ClearCache_DefineFields);
	///             listLabel_ClearCache.PrintJobInfo += new PrintJobInfoHandler(listLabel_ClearCache_PrintJobInfo); // for printerjob-monitoring
	///         }
	///
	///         private void btnPrint_Click(object sender, EventArgs e)
    ///        {
	///            ListLabel lbl = new ListLabel();
	///
	///             lbl.AutoProjectType = LlProject.List;
	///             lbl.AutoBoxType = LlBoxType.Normal;
	///             lbl.AutoDestination = LlPrintMode.Preview;
	///             lbl.AutoDesignerFile = "MyProject.lst";
	///             lbl.AutoShowPrintOptions = true;
	///             lbl.AutoDialogTitle = "Printing...";
	///
	///             SqlConnection connection = new SqlConnection("Data Source=(local);Integrated Security=SSPI;Initial Catalog=Northwind");
	///             SqlCommand command = new SqlCommand("Select * from Customers", connection);
	///             connection.Open();
	///             object dataReader = command.ExecuteReader();
	///             lbl.DataSource = dataReader;
	///             lbl.Print();
	///             connection.Close();
	///
	///             System.GC.Collect();
	///
	///         }
	///
	///     }
	/// }
	/// </code>
	/// </example>
	[DesignerCategory("Component"),
	DefaultProperty("DataSource"),
	DefaultEvent("DefineFields"),
	ToolboxBitmap(typeof(resfinder), "listlabel11unicode.ListLabel.bmp"),
	ToolboxItem(true),
	CLSCompliant(true),
	DesignTimeVisible(true),
	Designer(typeof(ListLabelDesigner))]
	public class ListLabel : Component, IDesignerFunctionEnumeration, IDesignerObjectEnumeration
	{
		// This constants names are used as categories.
		private const string CategoryPrintDesign = "Print & Design methods"; // Print & Design Methoden
		private const string CategoryDesigner = "Designer";
		private const string CategoryPreview = "Preview";
		private const string CategoryPrint = "Print";
		private const string CategoryRepres = "Representation Codes";
		private const string CategoryConfigurations = "Configurations";
		private const string CategoryData = "Data";

		// inner class for localized categories
		protected class LlCategoryAttribute : CategoryAttribute
		{
			public LlCategoryAttribute(string category) : base(category)
			{
			}

			protected override string GetLocalizedString(string value)
			{
				// Localized names are returned only for a German UI. A null result makes
				// CategoryAttribute use the category text as given.
				string isoName = System.Threading.Thread.CurrentThread.CurrentUICulture.ThreeLetterWindowsLanguageName;
				if (isoName == "DEU")
					{
						switch (value)
						{
							case CategoryPrintDesign:
								return "Print & Design Methoden";
							case CategoryDesigner:
								return CategoryDesigner;
							case CategoryPreview:
								return "Vorschau";
							case CategoryPrint:
								return "Druck";
							case CategoryRepres:
								return "Ersetzungscodes";
							case CategoryConfigurations:
								return "Konfigurationen";
							case CategoryData:
								return "Daten";
							default:
								return null;
						}
					}
				return null;
			}
		}

		// constants and internal variables
		protected const int OBJ_ENHMETAFILE = 13;
		protected const int OBJ_BITMAP = 7;

		// callback messages
		private const short LL_CALLBACK_DRAWUSEROBJ = 0;
		private const short LL_CALLBACK_EDITUSEROBJ = 1;
		private const short LL_CALLBACK_DRAWTABLELINE = 10;
		private const short LL_CALLBACK_DRAWTABLEFIELD = 11;
		private const short LL_CALLBACK_EVALUATE = 12;
		private const short LL_CALLBACK_INFOOBJECT = 20;
		private const short LL_CALLBACK_INFOLAYOUT = 21;
		private const short LL_CALLBACK_INFOBOX = 22;
		private const short LL_CALLBACK_HELP = 30;
		private const short LL_CALLBACK_PROPERTYMENU = 31;
		private const short LL_CALLBACK_PROPERTYMENU11 = 32;
		private const short LL_CALLBACK_PROPERTYACTION = 33;
		private const short LL_CALLBACK_PREVIEWSTATUS = 34;
		private const short LL_CALLBACK_INFOLLXTEXT = 35;
		private const short LL_CALLBACK_INFOMETER = 37;
		private const short LL_CALLBACK_PREVIEWACTION = 38;
		private const short LL_CALLBACK_HOSTPRINTER = 40;
		private const short LL_CALLBACK_NOTIFY_EXPRERROR = 51;
		private const short LL_CALLBACK_CMND_CREATEDC = 52;
		private const short LL_CALLBACK_CMND_STARTDOC = 53;
		private const short LL_CALLBACK_CMND_NEWPAGE = 54;
		private const short LL_CALLBACK_PRINTJOBINFO = 58;

		// print results and errors
		private const int LL_RESULT_PAGEEND_MANUALFLUSH = -998;
		private const int LL_RESULT_CHILDTABLE_DOWN = -996;
		private const int LL_ERR_TABLE_UNKNOWN = -55;
		private const int LL_DEST_PREVIEW = 2;

		// dialog styles
		private const int LL_DIALOG_BASESTYLE = 10;
		private const int LL_OPTVALUE_DEFAULT = 0;
		private const int LL_OPTVALUE_OFFICEXPSTYLE = 1;
		private const int LL_OPTVALUE_OFFICE2003STYLE = 2;

		// default representation codes
		private const int LL_DEFAULT_ZA1 = 1;
		private const int LL_DEFAULT_ZA2 = 2;
		private const int LL_DEFAULT_ZA3 = 3;
		private const int LL_DEFAULT_ZA4 = 247;
		private const int LL_DEFAULT_EXPRSEP = 164;

		// the instance of the callback class used by this instance
		protected LlCallbackHandler m_cb;
		// flag if List & Label events should be called
		private bool m_EnableCallbacks;
		// preview control
		private object m_PreviewControl;
		// the custom designer functions and objects
		private DesignerFunctionCollection m_DesignerFunctions;
		private DesignerObjectCollection m_DesignerObjects;
		// the fields and variables
		private FieldCollection m_Fields;
		private VariableCollection m_Variables;
		private ChartFieldCollection m_ChartFields;
		// access to all LL methods
		protected LlCore m_Core;
		// flag if the fields and variables are defined from the bound data
		private bool IsAutoDefineMode;
		internal Hashtable UserObjects = new Hashtable();
		internal Hashtable UserObjectsDialogs = new Hashtable();

		public ListLabel()
		{
			Init(m_Language, null, true, null);
		}

		public ListLabel(LlLanguage language)
		{
			Init(language, null, true, null);
		}

		public ListLabel(LlLanguage language, bool enableCallbacks)
		{
			Init(language, null, enableCallbacks, null);
		}

		public ListLabel(LlLanguage language, bool enableCallbacks, string debugLogFilePath)
		{
			Init(language, null, enableCallbacks, debugLogFilePath);
		}

		public ListLabel(CultureInfo culture)
		{
			Init(LlLanguage.Default, culture, true, null);
		}

		public ListLabel(CultureInfo culture, bool enableCallbacks)
		{
			Init(LlLanguage.Default, culture, enableCallbacks, null);
		}

		public ListLabel(CultureInfo culture, bool enableCallbacks, string debugLogFilePath)
		{
			Init(LlLanguage.Default, culture, enableCallbacks, debugLogFilePath);
		}

		/// <summary>
		/// This is the shared constructor body. The core job must be open before any option is set,
		/// since options are written straight into the job. Settings from application config (log
		/// path, debug, language) apply first. Explicit constructor arguments override them.
		/// </summary>
		protected void Init(LlLanguage language, CultureInfo culture, bool enableCallbacks, string debugLogFilePath)
		{
			m_Core = new LlCore(this);
			Debug = LlDebug.Disabled;
			// A log path from config is set even when debug is not enabled, so turning debug on
			// later logs to that file.
			string sPath = ConfigurationSettings.AppSettings["ListLabel DebugLogFilePath"];
			if (sPath != null)
			{
				Core.LlSetOptionString(LlOptionString.LogFilePath, sPath);
			}
			string sEnable = ConfigurationSettings.AppSettings["ListLabel EnableDebug"];
			if (sEnable != null)
			{
				if (sEnable == "1")
				{
					if (sPath != null)
						Debug = LlDebug.Enabled | LlDebug.LogToFile;
					else
						Debug = LlDebug.Enabled;
				}
			}
			if (language == LlLanguage.Default)
			{

				string sLanguage = ConfigurationSettings.AppSettings["ListLabel Language"];
				if (sLanguage != null)
				{
					try
					{
						// The config language is matched to the enum name without case. An unknown
						// name falls back to Default rather than failing.
						language = (LlLanguage)Enum.Parse(typeof(LlLanguage), sLanguage, true);
					}
					catch
					{
						language = LlLanguage.Default;
					}
				}
			}
			if (debugLogFilePath != null)
			{
				Core.LlSetOptionString(LlOptionString.LogFilePath, debugLogFilePath);
				Debug = LlDebug.Enabled | LlDebug.LogToFile;
			}
			// A culture opens the job by LCID, and m_Language then stays at its field default; the
			// culture is kept so that reopening the job (Language setter) opens it by LCID again.
			m_Culture = culture;
			if (culture != null)
			{
				Core.LlJobOpenLCID(culture.LCID);
			}
			else
			{
				m_Language = language;
				Core.LlJobOpen((int)language);
			}
			UpdateDlgboxMode();
			m_EnableCallbacks = enableCallbacks;

			// The delegate is held in m_cb for as long as the job uses it. A delegate kept only by
			// native code could be collected while callbacks still arrive.
			if (m_EnableCallbacks)
			{
				m_cb = new LlCallbackHandler(GeneralLlCallback);
				Core.LlSetNotificationCallback(m_cb);	//register callback for all events
				// Mask 0x7FFFFFFF turns on every callback message, so GeneralLlCallback decides
				// which ones to forward.
				Core.LlSetOption(LlOption.CallbackMask, 0x7FFFFFFF); //send all messages to our call back
			}
			m_Fields = new FieldCollection(this);
			m_Variables = new VariableCollection(this);
			m_ChartFields = new ChartFieldCollection(this);
			m_DesignerFunctions = new DesignerFunctionCollection();
			m_DesignerObjects = new DesignerObjectCollection();

			// Every option gets an explicit default because each property writes into the newly
			// opened job. The Language setter copies these values when it reopens the job.
			LicensingInfo = "";
			ProjectPassword = "";
			HelpAvailable = true;
			AutoMultipage = true;
			SpaceOptimization = true;
			VarsCaseSensitive = false;
			MaxRTFVersion = 0x300;
			XlatVarNames = true;
			CreateInfo = true;
			AddVarsToFields = false;
			ConvertCRLF = false;
			DelayTableHeader = true;
			EMFResolution = 0;
			MultipleTableLines = true;
			NewExpressions = LlNewExpressions.Formula;
			NoNoTableCheck = false;
			NoParameterCheck = false;
			OfnDialogExplorer = true;
			SortVariables = true;
			StorageSystem = LlStorageSystem.SingleFile;
			SupportPageBreak = true;
			TableColoring = LlTableColoring.ListLabel;
			UseBarcodeSizes = false;
			UseHostprinter = false;
			InterCharSpacing = false;
			IncludeFontDescent = false;
			UseChartFields = false;
			// EnableCallbacks only sets the flag; registration already happened above.
			EnableCallbacks = enableCallbacks;
			Dialog3DText = LlDialog3DText.Texts_2D;
			CompressStorage = true;
			PreviewZoom = 100;
			TabStops = LlTabStop.Delete;
			DialogButtons = LlDialogBitmapButton.Without_Bitmaps;
			DialogFrame = LlDialogFrame.Standard;
			DialogMode = LlDialogMode.Office2003;
			NoPrintJobSupervision = false;
		}

		~ListLabel()
		{
            Dispose(false);
		}

		/// <summary>
		/// Collections are released before the job, and the callback is removed before the job is
		/// closed, so no native callback reaches a half-disposed object. A handle of -1 means there
		/// is no open job.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_Fields != null)
				m_Fields.Dispose();
			if (m_Variables != null)
				m_Variables.Dispose();
			if (m_ChartFields != null)
				m_ChartFields.Dispose();
			if (Core != null && Core.Handle != -1)
			{
				if (m_EnableCallbacks)
					Core.LlSetNotificationCallback(null);
				Core.Dispose();
			}
			base.Dispose (disposing);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// This offers the extension interface to the engine only when custom designer functions or
		/// objects exist. It is cleared first so the engine never keeps a stale pointer. The
		/// reference from GetIUnknownForObject is released once the option holds the pointer; the
		/// cast to int limits it to 32-bit pointers.
		/// </summary>
		protected internal void UpdateLLXBase()
		{
			Core.LlSetOption(LlOption.LLXInterface, 0);
			if (m_DesignerFunctions.Count > 0 || m_DesignerObjects.Count > 0)
			{
				IntPtr iface = Marshal.GetIUnknownForObject(this);
				Core.LlSetOption(LlOption.LLXInterface, (int)iface);
				Marshal.Release(iface);
			}
		}

		protected internal void RemoveLLXBase()
		{
			Core.LlSetOption(LlOption.LLXInterface, 0);
		}

		//DateTime to Julian converter
		protected double DateToJulian(DateTime myDate)
		{
			// This is the OLE Automation day count: whole days since 1899-12-30 plus the time as a
			// fraction of 86400 seconds. 06:00 adds 0.25 and 18:00 adds 0.75.
			DateTime oleEpoch = new DateTime(1899,12,30,0,0,0);
			DateTime dateOnly = new DateTime(myDate.Year,myDate.Month,myDate.Day,0,0,0);
			TimeSpan days = dateOnly-oleEpoch;
			TimeSpan timeOfDay = myDate - dateOnly;
			return days.TotalDays + (timeOfDay.TotalSeconds/86400);
		}

		//Julian to DateTime converter
		protected DateTime JulianToDate(double myDate)
		{
			// The value is formatted as eight digits and read as day (digits 0-1), month (2-3) and
			// year (4-7). Fractions are rounded by the format. A value with more than eight digits
			// shifts every part.
			string cleanDate = myDate.ToString("00000000");
			return new DateTime(int.Parse(cleanDate.Substring(4,4)),int.Parse(cleanDate.Substring(2,2)),int.Parse(cleanDate.Substring(0,2)));
		}

		/// <summary>
		/// Office2003 and OfficeXP use the base style plus a UI style option. Any other mode is
		/// sent as the dialog flag itself with the default UI style. Frame, 3D text and button bits
		/// are ORed in either way.
		/// </summary>
		protected void UpdateDlgboxMode()
		{
			int uiStyle;
			int iFlag = LL_DIALOG_BASESTYLE;
			switch (m_DialogMode) 
			{ 
				case LlDialogMode.Office2003:
					uiStyle = LL_OPTVALUE_OFFICE2003STYLE;
					break;
				case LlDialogMode.OfficeXP:
					uiStyle = LL_OPTVALUE_OFFICEXPSTYLE;
					break;
				default:
					uiStyle = LL_OPTVALUE_DEFAULT;
					iFlag = (int)m_DialogMode;
					break;
			}
			iFlag = iFlag | (int)m_DialogFrame | (int)m_Dialog3DText | (int)m_DialogButtons;
			Core.LlSetDlgboxMode(iFlag);
			Core.LlSetOption(LlOption.UIStyle, uiStyle);
		}

		/// <summary>
		/// This returns the upper 16 bits. The engine packs two values into one callback lParam.
		/// </summary>
		private int GetHIWORD(int Value)
		{
			return ((Value >> 16) & 0xFFFF);
		}

		/// <summary>
		/// This returns the lower 16 bits of a packed callback value.
		/// </summary>
		private int GetLOWORD(int Value)
		{
			return Value & 0xFFFF;
		}

		protected bool IsRunningInWebApp()
		{
			if (System.Web.HttpContext.Current != null)
				return true;
			return false;
		}

		/// <summary>
		/// This masks to the base project bits and compares, so extra flags such as FileAlsoNew do
		/// not affect the check.
		/// </summary>
		private bool VerifyProjectType(LlProject projectFlag, LlProject projectFlagToCheck)
		{
			return (projectFlag & (LlProject.List | LlProject.Card | LlProject.Label | LlProject.Address | LlProject.Table)) == projectFlagToCheck;
		}

		/// <summary>
		/// This is the single native callback. Each message is read into a managed struct and
		/// raised as an event. Changes a handler made are written back into the native buffer for
		/// messages whose results the engine reads. Messages with no handler fall through and
		/// return 0.
		/// </summary>
		private int GeneralLlCallback(short nMsg, IntPtr lParam, int lUserParam)
		{
			switch(nMsg)
			{
				case LL_CALLBACK_DRAWUSEROBJ:
				{
					LlDrawUserObj oUserDraw;
					if (DrawUserObject != null || UserObjects.Count > 0)
					{
						oUserDraw = (LlDrawUserObj)Marshal.PtrToStructure(lParam, typeof(LlDrawUserObj));
						DrawUserObjectEventArgs oEvArgs = new DrawUserObjectEventArgs(oUserDraw);
						// Per-object handlers are keyed by lower-case name and take priority over
						// the general DrawUserObject event.
						if (UserObjects.Contains(oEvArgs.Name.ToLower()))
						{
							DrawUserObjectHandler drawObjectEvent = (DrawUserObjectHandler)UserObjects[oEvArgs.Name.ToLower()];
							drawObjectEvent(this, oEvArgs);
						}
						else
						{
							OnDrawUserObject(oEvArgs);
						}
						// Drawing is flushed before the struct is written back and the args are
						// released, so output reaches the engine's DC in time.
						oEvArgs.Graphics.Flush();
						Marshal.StructureToPtr(oEvArgs.CallbackData, lParam, true);
						oEvArgs.Dispose();
					}
					break;
				}
				case LL_CALLBACK_EDITUSEROBJ:
				{
					if (EditUserObject != null || UserObjectsDialogs.Count > 0)
					{
						LlEditUserObj oUserEdit = (LlEditUserObj)Marshal.PtrToStructure(lParam, typeof(LlEditUserObj));
						EditUserObjectEventArgs oEvArgs = new EditUserObjectEventArgs(oUserEdit);
						if (UserObjectsDialogs.Contains(oEvArgs.Name.ToLower()))
						{
							EditUserObjectHandler editObjectEvent = (EditUserObjectHandler)UserObjectsDialogs[oEvArgs.Name.ToLower()];
							editObjectEvent(this, oEvArgs);
						}
						else
						{
							OnEditUserObject(oEvArgs);
						}
						Marshal.StructureToPtr(oEvArgs.CallbackData, lParam, true);
					}
					break;
				}
				case LL_CALLBACK_DRAWTABLELINE:
				{
					if (DrawTableLine != null)
					{
						DrawTableLineEventArgs oEvArgs = new DrawTableLineEventArgs((LlTableLine)Marshal.PtrToStructure(lParam, typeof(LlTableLine)));
						OnDrawTableLine(oEvArgs);
						oEvArgs.Dispose();
					}
					break;
				}
				case LL_CALLBACK_DRAWTABLEFIELD:
				{
					if (DrawTableField != null)
					{
						DrawTableFieldEventArgs oEvArgs = new DrawTableFieldEventArgs((LlTableField)Marshal.PtrToStructure(lParam, typeof(LlTableField)));
						OnDrawTableField(oEvArgs);
						oEvArgs.Dispose();
					}
					break;
				}
				case LL_CALLBACK_EVALUATE:
				{
					if (Evaluate != null)
					{
						EvaluateEventArgs oEvArgs = new EvaluateEventArgs((LlExtFct)Marshal.PtrToStructure(lParam, typeof(LlExtFct)));
						OnEvaluate(oEvArgs);
						Marshal.StructureToPtr(oEvArgs.CallbackData, lParam, true);
					}
					break;
				}
				case LL_CALLBACK_INFOLAYOUT:
				{
					if (DrawPage != null)
					{
						DrawPageEventArgs oEvArgs = new DrawPageEventArgs((LlPage)Marshal.PtrToStructure(lParam, typeof(LlPage)));
						OnDrawPage(oEvArgs);
						oEvArgs.Dispose();
					}
					break;
				}
				case LL_CALLBACK_INFOBOX:
				{
					if (DrawProject != null)
					{
						DrawProjectEventArgs oEvArgs = new DrawProjectEventArgs((LlProjectStruct)Marshal.PtrToStructure(lParam, typeof(LlProjectStruct)));
						OnDrawProject(oEvArgs);
						oEvArgs.Dispose();
					}
					break;
				}
				case LL_CALLBACK_INFOOBJECT:
				{
					if (DrawObject != null)
					{
						DrawObjectEventArgs oEvArgs = new DrawObjectEventArgs((LlObject)Marshal.PtrToStructure(lParam, typeof(LlObject)));
						OnDrawObject(oEvArgs);
						// The return value tells the engine to hide the object: 1 when HideObject
						// is true.
						int retVal = Convert.ToInt32(oEvArgs.HideObject);
						Marshal.StructureToPtr(oEvArgs.CallbackData, lParam, true);
						oEvArgs.Dispose();
						return retVal;
					}
					break;
				}
				case LL_CALLBACK_HELP:
				{
					if (ShowHelp != null)
					{
						// The help type is in the high word and the help id in the low word.
						ShowHelpEventArgs oEvArgs = new ShowHelpEventArgs((LlHelpType)GetHIWORD((System.Int32)lParam), GetLOWORD((System.Int32)lParam), new DesignerWindow());
						OnShowHelp(oEvArgs);
						if (oEvArgs.IsProcessed)
						{
							return 1;
						}
						return 0;
					}
					break;
				}
				case LL_CALLBACK_PROPERTYMENU:
				{
					if (EnableMenu != null)
					{
						EnableMenuEventArgs oEvArgs = new EnableMenuEventArgs(lParam, new DesignerWindow());
						OnEnableMenu(oEvArgs);
					}
					break;
				}
				case LL_CALLBACK_PROPERTYMENU11:
				{
					if (ModifyMenu != null)
					{
						ModifyMenuEventArgs oEvArgs = new ModifyMenuEventArgs(lParam, new DesignerWindow());
						OnModifyMenu(oEvArgs);
					}
					break;
				}
				case LL_CALLBACK_PROPERTYACTION:
				{
					if (SelectMenu != null)
					{
						SelectMenuEventArgs oEvArgs = new SelectMenuEventArgs((int)lParam, new DesignerWindow());
						OnSelectMenu(oEvArgs);
						if (oEvArgs.IsProcessed)
							return 1;
						return 0;
					}
					break;
				}
				case LL_CALLBACK_PREVIEWSTATUS:
				{
					if (ViewerButtonState != null)
					{
						// The button id is in the high word and the current state in the low word.
						// The handler's State is returned as the new state.
						ViewerButtonStateEventArgs oEvArgs = new ViewerButtonStateEventArgs(GetHIWORD((System.Int32)lParam), (LlViewerButtonState)GetLOWORD((System.Int32)lParam), new ViewerWindow());
						OnViewerButtonState(oEvArgs);
						return (int)oEvArgs.State;
					}
					break;
				}
				case LL_CALLBACK_PREVIEWACTION:
				{
					if (ViewerButtonClicked != null)
					{
						ViewerButtonClickedEventArgs oEvArgs = new ViewerButtonClickedEventArgs((int)lParam, new ViewerWindow());
						OnViewerButtonClicked(oEvArgs);
						if (oEvArgs.IsProcessed)
							return 1;
						return 0;
					}
					break;
				}
				case LL_CALLBACK_INFOLLXTEXT:
				{
					if (VariableHelpText != null)
					{
						string s = Marshal.PtrToStringUni(lParam);
						VariableHelpTextEventArgs oEvArgs = new VariableHelpTextEventArgs(s);
						OnVariableHelpText(oEvArgs);
						// The help text is handed to the engine in COM task memory. This code does
						// not free it.
						return (int)Marshal.StringToCoTaskMemUni(oEvArgs.HelpText);
					}
					break;
				}
				case LL_CALLBACK_NOTIFY_EXPRERROR:
				{	
					if (ExpressionError != null)
					{
						string text = Marshal.PtrToStringUni(lParam);
						OnExpressionError(new ExpressionErrorEventArgs(text));
					}
					break;
				}
				// Message 1000 is raised as FailsFilter.
				case 1000:
				{
					if (FailsFilter != null)
						OnFailsFilter(new EventArgs());
					break;
				}
				case LL_CALLBACK_INFOMETER:
				{	
					if (InfoMeter != null)
					{
						LlMeterInfo meter;
						meter = (LlMeterInfo)Marshal.PtrToStructure(lParam, typeof(LlMeterInfo));
						OnInfoMeter(new InfoMeterEventArgs(meter));
					}
					break;
				}
				case LL_CALLBACK_HOSTPRINTER:
				{
					if (HostPrinter != null)
					{
						LlPrinter oHost;
						oHost = (LlPrinter)Marshal.PtrToStructure(lParam, typeof(LlPrinter));
						HostPrinterEventArgs oEvArgs = new HostPrinterEventArgs(oHost);
						OnHostPrinter(oEvArgs);
						Marshal.StructureToPtr(oEvArgs.CallbackData, lParam, true);
						// ResultValue is returned to the engine so the handler can control host
						// printer handling.
						return oEvArgs.ResultValue;
					}
					break;
				}
				case LL_CALLBACK_CMND_CREATEDC:
				{
					if (ChangeDCPropertiesCreate != null)
					{
						LlPrinter oHost;
						oHost = (LlPrinter)Marshal.PtrToStructure(lParam, typeof(LlPrinter));
						ChangeDCPropertiesCreateEventArgs oEvArgs = new ChangeDCPropertiesCreateEventArgs(oHost);
						OnChangeDCPropertiesCreate(oEvArgs);
						Marshal.StructureToPtr(oEvArgs.CallbackData, lParam, true);
					}
					break;
				}
				case LL_CALLBACK_CMND_STARTDOC:
				{
					if (ChangeDCPropertiesDoc != null)
					{
						LlPrinter oHost;
						oHost = (LlPrinter)Marshal.PtrToStructure(lParam, typeof(LlPrinter));
						ChangeDCPropertiesDocEventArgs oEvArgs = new ChangeDCPropertiesDocEventArgs(oHost);
						OnChangeDCPropertiesDoc(oEvArgs);
						Marshal.StructureToPtr(oEvArgs.CallbackData, lParam, true);
					}
					break;
				}
				case LL_CALLBACK_CMND_NEWPAGE:
				{
					if (ChangeDCPropertiesPage != null)
					{
						LlPrinter oHost;
						oHost = (LlPrinter)Marshal.PtrToStructure(lParam, typeof(LlPrinter));
						ChangeDCPropertiesPageEventArgs oEvArgs = new ChangeDCPropertiesPageEventArgs(oHost);
						OnChangeDCPropertiesPage(oEvArgs);
						Marshal.StructureToPtr(oEvArgs.CallbackData, lParam, true);
					}
					break;
				}
				case LL_CALLBACK_PRINTJOBINFO:
				{	
					if (PrintJobInfo!=null)
					{
						LlPrintJobInfo info;
						info = (LlPrintJobInfo)Marshal.PtrToStructure(lParam, typeof(LlPrintJobInfo));
						OnPrintJobInfo(new PrintJobInfoEventArgs(info));
					}
					break;
				}
			}
			return 0;
		}

		/// <summary>
		/// This event is called by the methods Print or Design. All variables should be defined here.
		/// </summary>
		/// <remarks>Please refer to the List &amp; Label manual for details about the LlDefineVariableStart method. Because the event is called again and again, the function LlDefineVariableStart should be the first call inside the user defined event handling method. Queries of variables during printing should included in an If statement like this:<br><c>if (args.IsPrinting) {...}</c></remarks>
		[ListLabel.LlCategory(CategoryPrintDesign), Description("This event is called by the methods Print or Design. All variables should be defined here.")]
		public event DefineVariablesHandler DefineVariables = null;

		/// <summary>
		/// This event is called by the methods Print or Design for list typed projects. All fields should be defined here.
		/// </summary>
		/// <remarks>Please refer to the List &amp; Label manual for details about the LlDefineFieldStart method. Because the event is called again and again, the function LlDefineFieldStart should be first call inside the user defined event handling method. Queries of fields during printing should be included in an If statement like this:<br><c>if (args.IsPrinting) {...}</c></remarks> 
		[ListLabel.LlCategory(CategoryPrintDesign), Description("This event is called by the methods Print or Design for list typed projects. All fields should be defined here.")]
		public event DefineFieldsHandler DefineFields = null;
		
		/// <summary>
		/// This event is called by the methods Print or Design for allowing any Options to be set after LlPrint[WithBox]Start.
		/// </summary>
		/// <remarks>If there a settings made by the configurator, they are available in e.g. Printoptions.Copies and the user proive them. The page range selection is then available in LlPrintGetOption(LL_PRINT_START_PAGE) and LlPrintGetOption(LL_PRINT_END_PAGE) after the processing of this event.</remarks>
		[ListLabel.LlCategory(CategoryPrintDesign), Description("This event is called by the methods Print or Design for allowing any Options to be set after LlPrint[WithBox]Start.")]
		public event DefinePrintOptionsHandler DefinePrintOptions = null;

		/// <summary>
		/// This event can be used to provide an external help system.
		/// </summary>
		[ListLabel.LlCategory(CategoryDesigner), Description("This event can be used to provide an external help system.")]
		public event ShowHelpHandler ShowHelp = null;

		/// <summary>
		/// This event can be used by the application to control which menu items and buttons are available in the designer. The event is called when List &amp; Label changes a menu, i.e. more often than CmndModifyMenu.
		/// </summary>
		[ListLabel.LlCategory(CategoryDesigner), Description("This event can be used by the application to control which menu items and buttons are available in the designer. The event is called when List & Label changes a menu, i.e. more often than CmndModifyMenu.")]
		public event EnableMenuHandler EnableMenu = null;

		/// <summary>
		/// This event can be used by the application to disable menu items and toolbar buttons. It is called whenever List &amp; Label creates a menu.
		/// </summary>
		[ListLabel.LlCategory(CategoryDesigner), Description("This event can be used by the application to disable menu items and toolbar buttons. It is called whenever List & Label creates a menu.")]
		public event ModifyMenuHandler ModifyMenu = null;

		/// <summary>
		/// This event is triggered, if a menu item or toolbar button was clicked in the designer.
		/// </summary>
		[ListLabel.LlCategory(CategoryDesigner), Description("This event is triggered, if a menu item or toolbar button was clicked in the designer.")]
		public event SelectMenuHandler SelectMenu = null;

		/// <summary>
		/// This event is used to query the status of the toolbar buttons in the real data preview.
		/// </summary>
		[ListLabel.LlCategory(CategoryPreview), Description("This event is used to query the status of the toolbar buttons in the real data preview.")]
		public event ViewerButtonStateHandler ViewerButtonState = null;

		/// <summary>
		/// This event is called by List &amp; Label if a button was clicked in the real-data-preview.
		/// </summary>
		[ListLabel.LlCategory(CategoryPreview), Description("This event is called by List & Label if a button was clicked in the real-data-preview.")]
		public event ViewerButtonClickedHandler ViewerButtonClicked = null;

		/// <summary>
		/// This event can be used by the application to provide description texts for a variable or field.
		/// </summary>
		[ListLabel.LlCategory(CategoryDesigner), Description("This event can be used by the application to provide description texts for a variable or field.")]
		public event VariableHelpTextHandler VariableHelpText = null;

		/// <summary>
		/// This event is called if an expression error was detected within a project.
		/// </summary>
		[ListLabel.LlCategory(CategoryPrint), Description("This event is called if an expression error was detected within a project.")]
		public event ExpressionErrorHandler ExpressionError = null;

		/// <summary>
		/// This event is called if the last record passed to List &amp; Label was not printed because it did not match the filter condition.
		/// </summary>
		[ListLabel.LlCategory(CategoryPrint), Description("This event is called if the last record passed to List & Label was not printed because it did not match the filter condition.")]
		public event FailsFilterHandler FailsFilter = null;

		/// <summary>
		/// This event allows the host application to modify the printer DC.
		/// </summary>
		/// <remarks>Used only with property UseHostprinter.</remarks>
		[ListLabel.LlCategory(CategoryPrint), Description("This event allows the host application to modify the printer DC.")]
		public event ChangeDCPropertiesCreateHandler ChangeDCPropertiesCreate = null;

		/// <summary>
		/// This event allows the host application to modify the printer DC.
		/// </summary>
		/// <remarks>Used only with property UseHostprinter.</remarks>
		[ListLabel.LlCategory(CategoryPrint), Description("This event allows the host application to modify the printer DC.")]
		public event ChangeDCPropertiesPageHandler ChangeDCPropertiesPage = null;

		/// <summary>
		/// This event allows the host application to modify the printer DC.
		/// </summary>
		/// <remarks>Used only with property UseHostprinter.</remarks>
		[ListLabel.LlCategory(CategoryPrint), Description("This event allows the host application to modify the printer DC.")]
		public event ChangeDCPropertiesDocHandler ChangeDCPropertiesDoc = null;

		/// <summary>
		/// A message from List &amp; Label that a possibly time consuming operation with the objects will be performed.
		/// </summary>
		[ListLabel.LlCategory(CategoryDesigner), Description("A message from List & Label that a possibly time consuming operation with the objects will be performed.")]
		public event InfoMeterHandler InfoMeter = null;

		/// <summary>
		/// This event can be used to modify the colouring of table lines, e.g. colour every second line. It is triggered if the property TableColoring is set to COLORING_PROGRAM or COLORING_DONTCARE.
		/// </summary>
		[ListLabel.LlCategory(CategoryPrint), Description("This event can be used to modify the colouring of table lines, e.g. colour every second line. It is triggered if the property TableColoring is set to COLORING_PROGRAM or COLORING_DONTCARE.")]
		public event DrawTableLineHandler DrawTableLine = null;

		/// <summary>
		/// This event can be used to modify the colouring of table fields. It is triggered if TableColoring is set to COLORING_PROGRAM or COLORING_DONTCARE.
		/// </summary>
		[ListLabel.LlCategory(CategoryPrint), Description("This event can be used to modify the colouring of table fields. It is triggered if TableColoring is set to COLORING_PROGRAM or COLORING_DONTCARE.")]
		public event DrawTableFieldHandler DrawTableField = null;

		/// <summary>
		/// This event can be used by the application to provide additional drawings on label- or card-projects. Important: No List &amp; Label method resulting in output (e.g. LlPrint) may be called within the event.
		/// </summary>
		[ListLabel.LlCategory(CategoryPrint), Description("This event can be used by the application to provide additional drawings on label- or card-projects. Important: No List & Label method resulting in output (e.g. LlPrint) may be called within the event.")]
		public event DrawProjectHandler DrawProject = null;

		/// <summary>
		/// This event can be used by the application to provide additional drawings on a page.
		/// </summary>
		[ListLabel.LlCategory(CategoryPrint), Description("This event can be used by the application to provide additional drawings on a page.")]
		public event DrawPageHandler DrawPage = null;

		/// <summary>
		/// This event can be used by the application to influence the output of a certain object. The application itself can draw into the object rectangle or hide the object. Important: No List &amp; Label method resulting in output (e.g. LlPrint) may be called within the event. 
		/// </summary>
		[ListLabel.LlCategory(CategoryPrint), Description("This event can be used by the application to influence the output of a certain object. The application itself can draw into the object rectangle or hide the object. Important: No List & Label method resulting in output (e.g. LlPrint) may be called within the event. ")]
		public event DrawObjectHandler DrawObject = null;

		/// <summary>
		/// This event allows the application to provide one or two device contexts to use with the designer and for printing. 
		/// </summary>
		/// <remarks>OPTIONAL ADVANCED DEVELOPER FUNCTIONALITY - Offers high performance printing and meter feedback.</remarks>
		[ListLabel.LlCategory(CategoryPrint), Description("This event allows the application to provide one or two device contexts to use with the designer and for printing.")]
		public event HostPrinterHandler HostPrinter = null;

		/// <summary>
		/// Asks the application for the interpretation of the contents of the function External$ in an expression.
		/// </summary>
		[ListLabel.LlCategory(CategoryPrint), Description("Asks the application for the interpretation of the contents of the function External$ in an expression.")]
		public event EvaluateHandler Evaluate = null;

		/// <summary>
		/// This event asks the program to provide an object specific dialog for an user object. This dialog should provide settings for the object parameters. It is only called for variables/fields declared as LL_DRAWING_USEROBJ_DLG. Important: No List &amp; Label method resulting in output (e.g. LlPrint) may be called within the event.
		/// </summary>
		[Category(CategoryDesigner),
		Description("This event asks the program to provide an object specific dialog for an user object. This dialog should provide settings for the object parameters. It is only called for variables/fields declared as LL_DRAWING_USEROBJ_DLG. Important: No List & Label method resulting in output (e.g. LlPrint) may be called within the event.")]
		public event EditUserObjectHandler EditUserObject = null;

		/// <summary>
		/// This event is called to provide drawing routines for an user object. Important: No List &amp; Label method resulting in output (e.g. LlPrint) may be called within the event.
		/// </summary>
		[ListLabel.LlCategory(CategoryPrint), Description("This event is called to provide drawing routines for an user object. Important: No List & Label method resulting in output (e.g. LlPrint) may be called within the event.")]
		public event DrawUserObjectHandler DrawUserObject = null;

		/// <summary>
		/// This event informs the application about the progress of the print job. For status codes, see JOB_STATUS_XXX constants in the Windows API documentation.
		/// </summary>
		[ListLabel.LlCategory(CategoryPrint), Description("This event informs the application about the progress of the print job. For status codes, see JOB_STATUS_XXX constants in the Windows API documentation.")]
		public event PrintJobInfoHandler PrintJobInfo = null;

		/// <summary>
		/// This event will be called when a field is declared to List &amp; Label the databound mode. The parameters are supplied By Reference so that they could be modified.
		/// </summary>
		/// <remarks>It is recommended to use the FieldCollection property C# object to reference fields instead (see the "Handling of fields and variables"-topic in the manual).</remarks>
		[ListLabel.LlCategory(CategoryData), Description("This event will be called when a field is declared to List & Label the databound mode. The parameters are supplied By Reference so that they could be modified.")]
		public event AutoDefineElementHandler AutoDefineField;
		
		/// <summary>
		///  This event will be called when a variable is declared to List &amp; Label the databound mode. The parameters are supplied By Reference so that they could be modified.
		/// </summary>
		/// <remarks>It is recommended to use the VariableCollection property C# object to reference variables instead (see the "Handling of fields and variables"-topic in the manual).</remarks>
		[ListLabel.LlCategory(CategoryData), Description("This event will be called when a variable is declared to List & Label the databound mode. The parameters are supplied By Reference so that they could be modified.")]
		public event AutoDefineElementHandler AutoDefineVariable;

		/// <summary>
		/// Will be called when a new table line is about to begin in the databound mode. Useful to define additional fields that could even be virtual (not from the database).
		/// </summary>
		[ListLabel.LlCategory(CategoryData), Description("Will be called when a new table line is about to begin in the databound mode. Useful to define additional fields that could even be virtual (not from the database).")]
		public event AutoDefineNewLineHandler AutoDefineNewLine;

		/// <summary>
		/// Will be called when a new page is about to begin in the databound mode. Useful to define additional variables that could even be virtual (not from the database).
		/// </summary>
		[ListLabel.LlCategory(CategoryData), Description("Will be called when a new page is about to begin in the databound mode. Useful to define additional variables that could even be virtual (not from the database).")]
		public event AutoDefineNewPageHandler AutoDefineNewPage;

		/// <summary>
		/// Will be called when a sort order is declared in the databound mode. Useful to suppress the table or give it an alternative name.
		/// </summary>
		[ListLabel.LlCategory(CategoryData), Description("Will be called when a sort order is declared in the databound mode. Useful to suppress the table or give it an alternative name.")]
		public event AutoDefineDataItemHandler AutoDefineTable;

		/// <summary>
		/// Will be called when a sort order is declared in the databound mode. Useful to suppress the sort order or give it an alternative name.
		/// </summary>
		[ListLabel.LlCategory(CategoryData), Description("Will be called when a sort order is declared in the databound mode. Useful to suppress the sort order or give it an alternative name.")]
		public event AutoDefineDataItemHandler AutoDefineTableSortOrder;

		/// <summary>
		/// Will be called when a data relation is declared in the databound mode. Useful to suppress the relation or give it an alternative name.
		/// </summary>
		[ListLabel.LlCategory(CategoryData), Description("Will be called when a data relation is declared in the databound mode. Useful to suppress the relation or give it an alternative name.")]
		public event AutoDefineDataItemHandler AutoDefineTableRelation;

		// properties

		private Hashtable m_ExportOptions = new Hashtable();
		private DataSet m_oDataSet = null;
		private DataViewManager m_oDataViewManager = null;
		private object m_DataSource;
		string m_DataMember = string.Empty;
		string m_AutoDesignerFile = string.Empty;
		LlPrintMode m_AutoDestination = LlPrintMode.Preview;
		string m_AutoDialogTitle = "";
		LlBoxType m_AutoBoxType = LlBoxType.NormalMeter;
		LlAutoMasterMode m_AutoMasterMode = LlAutoMasterMode.None;
		LlProject m_AutoProjectType = LlProject.List;
		bool m_AutoFileAlsoNew = true;
		bool m_AutoShowPrintOptions = true;
		bool m_AutoShowSelectFile = true;

		private LlDataSource m_MasterSource;
		private LlDataSourceEnumerator m_MasterSourceEnumerator;
		private StringCollection m_VisitedRelations = new StringCollection();

		string m_sLicensingInfo = "";
		string m_sProjectPassword = "";
		LlLanguage m_Language = LlLanguage.Default;
		CultureInfo m_Culture;
		int m_MaxRTFVersion = 0x300;
		bool m_bAdvancedDataBinding = true;

		LlDialog3DText m_Dialog3DText = LlDialog3DText.Texts_2D;
		LlDialogBitmapButton m_DialogButtons = LlDialogBitmapButton.Without_Bitmaps;
		LlDialogFrame m_DialogFrame = LlDialogFrame.Standard;
		LlDialogMode m_DialogMode = LlDialogMode.Office2003;
		LlDebug m_Debug = LlDebug.Disabled;

		[SuppressUnmanagedCodeSecurity]
		[DllImport("user32", ExactSpelling=true)]
		private static extern int GetActiveWindow();

		/// <summary>
		/// Call Design() to show the List &amp; Label designer window.
		/// </summary>
		/// <remarks>Allows to create or edit the report layout.</remarks>
		public void Design()
		{
			// With a data source, the auto properties choose type and file, and FileAlsoNew
			// follows AutoFileAlsoNew. Without one, the default is a new-or-existing list.
			if (m_DataSource != null)
				Design( ((AutoFileAlsoNew) ? (AutoProjectType | LlProject.FileAlsoNew) : AutoProjectType ));
			else
				Design(LlProject.List | LlProject.FileAlsoNew);
		}

		/// <summary>
		/// Call Design() to show the List &amp; Label designer window.
		/// </summary>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <remarks>Allows to create or edit the report layout.</remarks>
		public void Design(LlProject projectType)
		{
			if (m_DataSource != null)			
				Design(AutoDialogTitle, projectType, AutoDesignerFile, AutoShowSelectFile);
			else
				Design(null, projectType, string.Empty, true);
		}

		/// <summary>
		/// Call Design() to show the List &amp; Label designer window.
		/// </summary>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <remarks>Allows to create or edit the report layout.</remarks>
		public void Design(LlProject projectType, string projectFile)
		{
			if (m_DataSource != null)			
				Design(AutoDialogTitle, projectType, projectFile, AutoShowSelectFile);
			else
				Design(null, projectType, projectFile, false);
		}

		/// <summary>
		/// Call Design() to show the List &amp; Label designer window.
		/// </summary>
		/// <param name="designerTitle">The title for the designer window.</param>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <param name="showFileSelect">Determines whether the file selection dialog is displayed or not.</param>
		/// <remarks>Allows to create or edit the report layout.</remarks>
		public void Design(string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			Design(null, (IntPtr)GetActiveWindow(), designerTitle, projectType, projectFile, showFileSelect);
		}

		/// <summary>
		/// Call Design() to show the List &amp; Label designer window.
		/// </summary>
		/// <param name="userData">The user data that will be passed to the DefineFields and DefineVariables event handlers.</param>
		/// <param name="owner">A <see cref="IWin32Window"/> object to which the _designer window belongs.</param>
		/// <param name="designerTitle">The title for the designer window.</param>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <param name="showFileSelect">Determines whether the file selection dialog is displayed or not.</param>
		/// <remarks>Allows to create or edit the report layout.</remarks>
		public void Design(object userData, IWin32Window owner, string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			Design(userData, owner.Handle, designerTitle, projectType, projectFile, showFileSelect);
		}

		/// <summary>
		/// Call Design() to show the List &amp; Label designer window.
		/// </summary>
		/// <param name="userData">The user data that will be passed to the DefineFields and DefineVariables event handlers.</param>
		/// <param name="windowHandle">A window handle to which the designer window belongs.</param>
		/// <param name="designerTitle">The title for the designer window.</param>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <param name="showFileSelect">Determines whether the file selection dialog is displayed or not.</param>
		/// <remarks>Allows to create or edit the report layout.</remarks>
		public void Design(object userData, IntPtr windowHandle, string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			// The requested type goes into AutoProjectType for the call, because auto-define
			// handlers read that property. The finally block restores the caller's value even when
			// the call throws.
			LlProject savedAutoProjectType = this.AutoProjectType;
			this.AutoProjectType = projectType;
			try
			{
				if (m_DataSource != null)
				{
					AutoDesign(designerTitle, projectType, projectFile, showFileSelect);
				}
				else
				{
					SimpleDesign(userData, windowHandle, designerTitle, projectType, projectFile, showFileSelect);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				this.AutoProjectType = savedAutoProjectType;
			}
		}

		/// <summary>
		/// Call SimpleDesign() to show the List &amp; Label designer window.
		/// </summary>
		/// <param name="userData">The user data that will be passed to the DefineFields and DefineVariables event handlers.</param>
		/// <param name="windowHandle">A window handle to which the designer window belongs.</param>
		/// <param name="designerTitle">The title for the designer window.</param>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <param name="showFileSelect">Determines whether the file selection dialog is displayed or not.</param>
		/// <remarks>Allows to create or edit the report layout.</remarks>
		protected virtual void SimpleDesign(object userData, IntPtr windowHandle, string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			// The designer is interactive, so it is refused when an HttpContext exists.
			if (IsRunningInWebApp())
			{
				throw new LL_NoWebDesigner_Exception("The Designer is not available in web applications. Make sure to deploy predefined projects or a Winforms application for design.");
			}
			LlProject oldProjectType = projectType;
			int progressPercent = 0;
			bool lastRecord = false;
			// A missing title falls back to the category name "Designer".
			if (designerTitle == null)
				designerTitle = CategoryDesigner;
			if (showFileSelect == true)
			{
				Core.LlSelectFileDlgTitleEx(windowHandle, designerTitle, projectType, ref projectFile);
			}
			// The base type is reduced as in SimplePrint. NoNameInTitle from the caller is then
			// added back, because the designer honours it and the reduction drops it.
			if ((projectType & (LlProject.List | LlProject.Card | LlProject.Label | LlProject.Address | LlProject.Table)) == LlProject.Label)
			{
				projectType = LlProject.Label;
			}
			else if ((projectType & (LlProject.List | LlProject.Card | LlProject.Label | LlProject.Address | LlProject.Table)) == LlProject.Card)
			{
				projectType = LlProject.Card;
			}
			else if ((projectType  & (LlProject.List | LlProject.Card | LlProject.Label | LlProject.Address | LlProject.Table)) == LlProject.List)
			{
				projectType = LlProject.List;
			}
			if ((oldProjectType & LlProject.NoNameInTitle) == LlProject.NoNameInTitle)
			{
				projectType = projectType | LlProject.NoNameInTitle;
			}
            ChartFields.Clear();
            Variables.Clear();
			// Definitions run in design mode so the designer sees every variable and field before
			// LlDefineLayout opens.
			DefineElementsEventArgs eventArgs = new DefineElementsEventArgs(userData, true, progressPercent, lastRecord, false);
            if (IsAutoDefineMode)
            {
                this.OnAutoDefineVariables(eventArgs);
            }
            else
            {
                this.OnDefineVariables(eventArgs);
            }
			progressPercent = eventArgs.ProgressPercent;
			lastRecord = eventArgs.IsLastRecord;
            Fields.Clear();
            eventArgs = new DefineElementsEventArgs(userData, true, progressPercent, lastRecord, false);
            if (IsAutoDefineMode)
            {
                this.OnAutoDefineFields(eventArgs);
            }
            else
            {
                this.OnDefineFields(eventArgs);
            }
            progressPercent = eventArgs.ProgressPercent;
            lastRecord = eventArgs.IsLastRecord;
			Core.LlDefineLayout(windowHandle, designerTitle, projectType, projectFile);
		}

		///<summary>
		/// Sets the export options by reading the contents the ExportOptions property.
		/// </summary>
		/// <remarks>Using this method any configured export options can be set manually before a call to Print or CreateChart.</remarks>
		protected void SetExportOptions()
		{
            string sTarget = string.Empty;
            // Export.Target is sent first as the print option and is not passed again as a
            // parameter. Every other string entry is sent as a parameter of that target.
            // Non-string values and empty keys are skipped.
            if (ExportOptions.Contains("Export.Target"))
            {
                sTarget = ExportOptions["Export.Target"].ToString();
                Core.LlPrintSetOptionString(LlPrintOptionString.Export, sTarget);
            }
            foreach (string sOption in ExportOptions.Keys)
			{
                string sValue = ExportOptions[sOption] as string;
                if (sValue != null && sOption != null && sOption.Length > 0 && sOption != "Export.Target")
				{
                    Core.LlXSetParameter(LlExtensionType.Export, sTarget, sOption, sValue);
				}
			}

			// web applications may not show dialogs or connect to printers
			if (IsRunningInWebApp())
			{
				// Web processes force quiet export so no export dialog is shown.
				Core.LlXSetParameter(LlExtensionType.Export, sTarget, "Export.Quiet", "1");
			}

		}

		/// <summary>
		/// Call Print() to print the project and show the preview, print to file or export depending on the AutoDestination setting.
		/// </summary>
		/// <remarks>Remember to set AutoDesign properties in order to use this method.</remarks>
		public void Print()
		{
			if (m_DataSource != null)			
				Print(AutoProjectType);
			else
				Print(LlProject.List);
		}

		/// <summary>
		/// Call Print() to print the project and show the preview, print to file or export.
		/// </summary>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <remarks>Remember to set AutoDesign properties in order to use this method.</remarks>
		public void Print(LlProject projectType)
		{
			if (m_DataSource != null)			
				Print(projectType, AutoDesignerFile, AutoShowSelectFile);
			else
				Print(projectType, "", true);
		}

		/// <summary>
		/// Call Print() to print the project and show the preview, print to file or export.
		/// </summary>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <remarks>Remember to set AutoDesign properties in order to use this method.</remarks>
		public void Print(LlProject projectType, string projectFile)
		{
			if (m_DataSource != null)			
				Print(projectType, projectFile, AutoShowSelectFile);
			else
				Print(projectType, projectFile, false);
		}

		/// <summary>
		/// Call Print() to print the project and show the preview, print to file or export.
		/// </summary>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <param name="showFileSelect">Determines whether the file selection dialog is displayed or not.</param>
		/// <remarks>Remember to set AutoDesign properties in order to use this method.</remarks>
		public void Print(LlProject projectType, string projectFile, bool showFileSelect)
		{
			// Unbound printing without an explicit mode defaults to Export.
			if (m_DataSource != null)	
				Print(projectType, projectFile, showFileSelect, AutoDestination);
			else
				Print(projectType, projectFile, showFileSelect, LlPrintMode.Export);
		}

		/// <summary>
		/// Call Print() to print the project and show the preview, print to file or export.
		/// </summary>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <param name="showFileSelect">Determines whether the file selection dialog is displayed or not.</param>
		/// <param name="printMode">The print mode to use. Possible values are Print, Export, Preview or PreviewControl.</param>
		/// <remarks>Remember to set AutoDesign properties in order to use this method.</remarks>
		public void Print(LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode)
		{
			if (m_DataSource != null)	
				Print(null, projectType, projectFile, showFileSelect, printMode, AutoBoxType, (IntPtr)GetActiveWindow(), AutoDialogTitle, AutoShowPrintOptions, Core.TempPath);
			else
				Print(null, projectType, projectFile, showFileSelect, printMode, LlBoxType.Normalwait, (IntPtr)GetActiveWindow(), "", true, Core.TempPath);
		}

		/// <summary>
		/// Call Print() to print the project and show the preview, print to file or export.
		/// </summary>
		/// <param name="userData">Application defined data that will be passed to the event handlers that are called during this print job.</param>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <param name="showFileSelect">Determines whether the file selection dialog is displayed or not.</param>
		/// <param name="printMode">The print mode to use. Possible values are Print, Export, Preview or PreviewControl.</param>
		/// <param name="boxType">The type of the print box that is displayed.</param>
		/// <param name="owner">A <see cref="IWin32Window"/> object to which the _designer window belongs.</param>
		/// <param name="dialogTitle">The title for dialogs.</param>
		/// <param name="showPrintOptions">Determines whether the printOptions dialog is displayed or not.</param>
		/// <param name="tempPath">The file path used for temporary files internally e.g. storage of preview pages or custom printout.</param>
		public void Print(object userData, LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, IWin32Window owner, string dialogTitle, bool showPrintOptions, string tempPath)
		{
			Print(userData, projectType, projectFile, showFileSelect, printMode, boxType, owner.Handle, dialogTitle, showPrintOptions, tempPath);
		}

		/// <summary>
		/// Call Print() to print the project and show the preview, print to file or export.
		/// </summary>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <param name="showFileSelect">Determines whether the file selection dialog is displayed or not.</param>
		/// <param name="printMode">The print mode to use. Possible values are Print, Export, Preview or PreviewControl.</param>
		/// <param name="boxType">The type of the print box that is displayed.</param>
		/// <param name="dialogTitle">The title for dialogs.</param>
		/// <param name="showPrintOptions">Determines whether the printOptions dialog is displayed or not.</param>
		/// <param name="tempPath">The file path used for temporary files internally e.g. storage of preview pages or custom printout.</param>
		public void Print(LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, string dialogTitle, bool showPrintOptions, string tempPath)
		{

			Print(null, projectType, projectFile, showFileSelect, printMode, boxType, (IntPtr)GetActiveWindow(), dialogTitle, showPrintOptions, tempPath);
		}

		/// <summary>
		/// Call Print() to print the project and show the preview, print to file or export.
		/// </summary>
		/// <param name="userData">Application defined data that will be passed to the event handlers that are called during this print job.</param>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <param name="showFileSelect">Determines whether the file selection dialog is displayed or not.</param>
		/// <param name="printMode">The print mode to use. Possible values are Print, Export, Preview or PreviewControl.</param>
		/// <param name="boxType">The type of the print box that is displayed.</param>
		/// <param name="windowHandle">A window handle to which the designer window belongs.</param>
		/// <param name="dialogTitle">The title for dialogs.</param>
		/// <param name="showPrintOptions">Determines whether the printOptions dialog is displayed or not.</param>
		/// <param name="tempPath">The file path used for temporary files internally e.g. storage of preview pages or custom printout.</param>
		public void Print(object userData, LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, IntPtr windowHandle, string dialogTitle, bool showPrintOptions, string tempPath)
		{
			// The requested type goes into AutoProjectType for the print, because auto-define
			// handlers read that property. The finally block restores it even on failure.
			LlProject savedAutoProjectType = this.AutoProjectType;
			this.AutoProjectType = projectType;
			try
			{
				if (m_DataSource != null)
				{
					AutoPrint(projectType, projectFile, showFileSelect, printMode, boxType, windowHandle, dialogTitle, showPrintOptions, tempPath);
				}
				else
				{
					SimplePrint(userData, projectType, projectFile, showFileSelect, printMode, boxType, windowHandle, dialogTitle, showPrintOptions, tempPath);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				this.AutoProjectType = savedAutoProjectType;
			}
		}

		/// <summary>
		/// Call SimplePrint() to print the project without data binding.
		/// </summary>
		/// <param name="userData">Application defined data that will be passed to the event handlers that are called during this print job.</param>
		/// <param name="projectType">The project type to print. Please see the User's Manual to get more details of project types.</param>
		/// <param name="projectFile">The file containing the report layout. You can also set the DesignerFile property to achieve the same result. The file may be encrypted.</param>
		/// <param name="showFileSelect">Determines whether the file selection dialog is displayed or not.</param>
		/// <param name="printMode">The print mode to use. Possible values are Print, Export, Preview or PreviewControl.</param>
		/// <param name="boxType">The type of the print box that is displayed.</param>
		/// <param name="windowHandle">A window handle to which the designer window belongs.</param>
		/// <param name="dialogTitle">The title for dialogs.</param>
		/// <param name="showPrintOptions">Determines whether the printOptions dialog is displayed or not.</param>
		/// <param name="tempPath">The file path used for temporary files internally e.g. storage of preview pages or custom printout.</param>
		protected virtual void SimplePrint(object userData, LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, IntPtr windowHandle, string dialogTitle, bool showPrintOptions, string tempPath)
		{

			// This prints with data from the DefineVariables and DefineFields events, or, in
			// auto-define mode, from the bound source through the Auto* handlers. Labels and cards
			// loop over records, calling LlPrint once per copy. Lists declare variables per page
			// and fields per line, follow page flushes, and can reset the project state between
			// groups.
			bool bNeedUpdate = false;
			bool bResetProjectState = false;
			int progressPercent = 0;
			bool bLastRecord = false;
			bool bPreview = (printMode == LlPrintMode.Preview);
			string sProjectFile = "";
			// AutoMultiPage and DelayTableHeader are forced on for lists below. The caller's
			// values are saved and restored after LlPrintEnd.
			bool bSavedAutoMultiPage = (Core.LlGetOption(LlOption.AutoMultiPage) == 1);
			bool bSavedDelayTableHeader = (Core.LlGetOption(LlOption.DelayTableHeader) == 1);
			DefineElementsEventArgs eventArgs;
			int i = 0;
			int totalCount = 0;
			// Row counts are known only for DataTable and DataView. With them, progress is
			// computed from records done; otherwise the handler's ProgressPercent is used.
			if (IsAutoDefineMode && AdvancedDataBinding)
			{
				if (DataSource is DataTable)
				{
					DataTable dt = ( ( DataTable ) DataSource );
					totalCount = dt.Rows.Count;
				}
				else if (DataSource is DataView)
				{
					DataView dv = ((DataView)DataSource);
					totalCount = dv.Count;
				}
			}
			// An old document in a PrintPreviewControl is released, and a ListLabelPreviewControl
			// is cleared, before a new spool file is written. The spool file may have the same
			// name.
			if (printMode == LlPrintMode.PreviewControl)
			{
				PrintPreviewControl pp = PreviewControl as PrintPreviewControl;
				if (pp != null)
				{
					if (pp.Document != null)
						pp.Document.Dispose();
				}
				else
				{
					ListLabelPreviewControl llp = PreviewControl as ListLabelPreviewControl;
					if (llp != null)
						llp.FileName = "";
				}
			}
			if (showFileSelect && !IsRunningInWebApp())
			{
				Core.LlSelectFileDlgTitleEx(windowHandle, dialogTitle, projectType, ref projectFile);
			}
			// Only the base type bits are kept for Label, Card or List. Extra flags such as
			// FileAlsoNew are dropped before the print start. Other combinations pass through as
			// given.
			if ((projectType & (LlProject.List | LlProject.Card | LlProject.Label | LlProject.Address | LlProject.Table)) == LlProject.Label)
			{
				projectType = LlProject.Label;
			}
			else if ((projectType & (LlProject.List | LlProject.Card | LlProject.Label | LlProject.Address | LlProject.Table)) == LlProject.Card)
			{
				projectType = LlProject.Card;
			}
			else if ((projectType  & (LlProject.List | LlProject.Card | LlProject.Label | LlProject.Address | LlProject.Table)) == LlProject.List)
			{
				projectType = LlProject.List;
			}
			// The chosen file is recorded on the core before printing starts.
			m_Core.FileNamePendingPrint = projectFile;
			bool doCardPrint = false;
			if (projectType == LlProject.Label || projectType == LlProject.Card)
			{
				doCardPrint = true;
			}
            // The first round of definitions runs in design mode (true). It lets the engine learn
            // names and types before LlPrintWithBoxStart loads the project. Labels and cards have
            // no table, so no fields are defined for them.
            ChartFields.Clear();
            Variables.Clear();
			eventArgs = new DefineElementsEventArgs(userData, true, progressPercent, bLastRecord, false);
            if (IsAutoDefineMode)
            {
                this.OnAutoDefineVariables(eventArgs);
            }
            else
            {
                this.OnDefineVariables(eventArgs);
            }
			progressPercent = eventArgs.ProgressPercent;
			if (!doCardPrint)
			{
				Fields.Clear();
				eventArgs = new DefineElementsEventArgs(userData, true, progressPercent, bLastRecord, false);
                if (IsAutoDefineMode)
                {
                    this.OnAutoDefineFields(eventArgs);
                }
                else
                {
                    this.OnDefineFields(eventArgs);
                }
				progressPercent = eventArgs.ProgressPercent;
			}
			if (IsRunningInWebApp() && projectFile == "")
			{
				throw new LL_CfgNotFound_Exception("Make sure to set the AutoDesignerFile property to the project of your choice!");
			}
			Core.LlPrintWithBoxStart(projectType, projectFile, printMode, boxType, windowHandle, dialogTitle);

			// Copies is set to 1 here. For labels and cards it is replaced from the options
			// dialog, and each record is then printed that many times by this loop, while the
			// engine's own copy count is set to 1.
			int Copies = 1;

			if (IsRunningInWebApp() && ExportOptions.Count == 0 && DefinePrintOptions == null)
			{
				Core.LlPrintEnd(0);
				throw new LL_NoDestination_Exception("No destination error - make sure to add \"Export.File\", \"Export.Target\" and \"Export.Path\" to the ExportOptions enumeration!");
			}

			SetExportOptions();
			OnDefinePrintOptions(EventArgs.Empty);
			if (showPrintOptions && !IsRunningInWebApp())
			{
				if (doCardPrint)
				{
					Core.LlPrintSetOption(LlPrintOption.Copies, Copies);
				}
				else
				{
					// For lists, only printer-side copies are offered in the dialog.
					Core.LlPrintSetOption(LlPrintOption.Dialog_OnlyPrinterCopies, 1);
				}
				Core.LlPrintOptionsDialog(windowHandle, dialogTitle);
				// The start page is set back to 1 after the dialog.
				Core.LlPrintSetOption(LlPrintOption.StartPage, 1);
				if ((printMode != LlPrintMode.PreviewControl))
				{
					bPreview = (Core.LlPrintGetOption(LlPrintOption.Dialog_Destination) == LL_DEST_PREVIEW);
				}
				if (doCardPrint)
				{
					Copies = Core.LlPrintGetOption(LlPrintOption.Copies);
					Core.LlPrintSetOption(LlPrintOption.Copies, 1);
				}
				else if (Core.LlPrintGetOption(LlPrintOption.Copies_Supported) == 0)
				{
					Core.LlPrintSetOption(LlPrintOption.Copies, 1);
				}
			}
			string sPrinterName = "";
			string sPrinterPort = "";
			Core.LlPrintGetPrinterInfo(ref sPrinterName, ref sPrinterPort);
			string sPrinterInfoText = sPrinterName;
			if (bPreview || printMode == LlPrintMode.PreviewControl)
			{
				sProjectFile = projectFile;
				Core.LlPreviewSetTempPath(tempPath);
			}

			if (doCardPrint)
			{
				// One record per pass until a handler reports the last record. The record's
				// variables are defined first, then printed Copies times.
				while (!bLastRecord)
				{
					eventArgs = new DefineElementsEventArgs(userData, false, progressPercent, bLastRecord, false);
					if (IsAutoDefineMode)
					{
						this.OnAutoDefineVariables(eventArgs);
					}
					else
					{
						this.OnDefineVariables(eventArgs);
					}
					i++;
					if (IsAutoDefineMode && AdvancedDataBinding && totalCount > 0)
					{
						// With a known count, progress is i/total: record 30 of 120 gives 25. The
						// value is clamped to 0..100 below, since handler values are not checked.
						progressPercent = Convert.ToInt32(((double)i / (double)totalCount) * 100);
					}
					else
					{
						progressPercent = eventArgs.ProgressPercent;
					}
					bLastRecord = eventArgs.IsLastRecord;
					if (progressPercent < 0)
					{
						progressPercent = 0;
					}
					if (progressPercent > 100)
					{
						progressPercent = 100;
					}
					Core.LlPrintSetBoxText(sPrinterInfoText, progressPercent);
					int tmpCopies = Copies;
					while (tmpCopies > 0)
					{
						// LlPrint returns false when the record needs another page or label. The
						// empty loop repeats until it is placed.
						do
						{
						} while (!Core.LlPrint());
						tmpCopies--;
					}
				}
			}
			else
			{
				bool bContinuePrint = false;
				Core.LlSetOption(LlOption.AutoMultiPage, 1);
				Core.LlSetOption(LlOption.DelayTableHeader, 1);
				// The loop runs while records remain, or while a record is still pending after a
				// page flush (bContinuePrint) even if it was the last. bNeedUpdate is never set
				// true in this method, so it does not end the loop.
				while ((bContinuePrint && bLastRecord == true && bNeedUpdate == false) || (bLastRecord == false && bNeedUpdate == false))
				{
					// After a page flush the variables are not redefined. The pending line must
					// print with the page it started on.
					if (!bContinuePrint)
					{
						eventArgs = new DefineElementsEventArgs(userData, false, progressPercent, bLastRecord, false);
						if (IsAutoDefineMode)
						{
							this.OnAutoDefineVariables(eventArgs);
						}
						else
						{
							this.OnDefineVariables(eventArgs);
						}
						progressPercent = eventArgs.ProgressPercent;
						bLastRecord = eventArgs.IsLastRecord;
					}
					
					bNeedUpdate = false;

					try
					{
						do
						{
						} while (!Core.LlPrint());
					}
					catch (LL_CannotCreateTempFile_Exception)
					{
						throw new LL_CannotCreateTempFile_Exception("No sufficient rights to create a file. When printing to export, make sure you have assigned sufficient rights to Export.Path and Export.File");
					}

					// This is the inner line loop. It leaves when LlPrintFields asks for a new
					// page, so the outer loop can run LlPrint for that page and come back with
					// bContinuePrint set.
					while ((bContinuePrint && bLastRecord == true && bNeedUpdate == false) || (bLastRecord == false && bNeedUpdate == false))
					{
						// When continuing after a flush, the same field values are printed again
						// instead of moving to the next record.
						if (!bContinuePrint)
						{
							eventArgs = new DefineElementsEventArgs(userData, false, progressPercent, bLastRecord, bResetProjectState);
							if (IsAutoDefineMode)
							{
								this.OnAutoDefineFields(eventArgs);
							}
							else
							{
								this.OnDefineFields(eventArgs);
							}
							i++;
							if (IsAutoDefineMode && AdvancedDataBinding && totalCount > 0)
							{
								progressPercent = Convert.ToInt32(((double)i / (double)totalCount) * 100);
							}
							else
							{
								progressPercent = eventArgs.ProgressPercent;
							}
							bLastRecord = eventArgs.IsLastRecord;
							bResetProjectState = eventArgs.ResetProjectState;
						}
						if (progressPercent < 0)
						{
							progressPercent = 0;
						}
						if (progressPercent > 100)
						{
							progressPercent = 100;
						}
						Core.LlPrintSetBoxText(sPrinterInfoText, progressPercent);
						// A page-end result means the line did not fit and must be printed again
						// after the next LlPrint.
						bool exitLoop = Core.LlPrintFields() == LL_RESULT_PAGEEND_MANUALFLUSH;
						if (!bContinuePrint)
						{
							try
							{
								// Chart rows are declared once per new line, never again on a
								// flush retry. Errors are ignored so a project without charts
								// still prints.
								if (UseChartFields)
								{
									Core.LlPrintDeclareChartRow( LlDeclareChartRow.ForObjects );
								}
							}
							catch
							{
							}
						}
						if (exitLoop)
						{
							bContinuePrint = true;
							exitLoop = false;
							break;
						}
						else
						{
							bContinuePrint = false;
							// A handler set ResetProjectState: the current table is closed, the
							// project is reset to a fresh state, and variables for the next group
							// are defined and printed before lines continue. This does not happen
							// after the last record.
							if (bResetProjectState)
							{
								if (!bLastRecord)
								{
									do
									{
									} while (Core.LlPrintFieldsEnd() == LL_RESULT_PAGEEND_MANUALFLUSH);
									Core.LlPrintResetProjectState();
									eventArgs = new DefineElementsEventArgs(userData, false, progressPercent, bLastRecord, false);
                                    if (IsAutoDefineMode)
                                    {
                                        this.OnAutoDefineVariables(eventArgs);
                                    }
                                    else
                                    {
                                        this.OnDefineVariables(eventArgs);
                                    }
									do
									{
									} while (!Core.LlPrint());
									bResetProjectState = false;
								}
							}
						}
					}
				}
				// The table is closed. It is repeated while the footer still needs another page.
				do
				{
				} while (Core.LlPrintFieldsEnd() == LL_RESULT_PAGEEND_MANUALFLUSH);
			}
			// LlPrintEnd must come before the preview is shown or loaded, since the spool file is
			// only complete after it.
			Core.LlPrintEnd();
            Core.LlSetOption(LlOption.AutoMultiPage, ((bSavedAutoMultiPage) ? 1 : 0));
            Core.LlSetOption(LlOption.DelayTableHeader, ((bSavedDelayTableHeader) ? 1 : 0));

			if (bPreview)
			{
				Core.LlPreviewDisplay(sProjectFile, tempPath, windowHandle);
                // Preview files are deleted after the modal preview closes. The PreviewControl
                // path keeps its file for the control to read.
                Core.LlPreviewDeleteFiles(sProjectFile, tempPath);
			}
			if (printMode == LlPrintMode.PreviewControl)
			{
				string sSpoolFile = Path.ChangeExtension(projectFile, ".ll");
				if (tempPath != "")
				{
					string fileName = Path.GetFileName(sSpoolFile);
					sSpoolFile = Path.Combine(tempPath, fileName);
				}

				if (PreviewControl != null)
				{
					PrintPreviewControl pp = PreviewControl as PrintPreviewControl;
					if (pp != null)
					{
						pp.Document = new ListLabelDocument(new PreviewFile(sSpoolFile, true));
					}
					PrintPreviewDialog pd = PreviewControl as PrintPreviewDialog;
					if (pd != null)
					{
						pd.Document = new ListLabelDocument(new PreviewFile(sSpoolFile, true));
					}
					ListLabelDocument ld = PreviewControl as ListLabelDocument;
					if (ld != null)
					{
						ld.PreviewFile = new PreviewFile(sSpoolFile, true);
					}
					ListLabelPreviewControl cl = PreviewControl as ListLabelPreviewControl;
					if (cl != null)
					{
						cl.FileName = sSpoolFile;
					}
				}
			}
		}

		/// <summary>
		/// Evaluate expressions using List &amp; Label
		/// </summary>
		/// <remarks>List &amp; Label can be used to evaluate expressions and compute the expression result. The method can be helpful if complex mathematical calculations are done by List &amp; Label.</remarks>
		public object EvaluateExpression(string expression, bool includeFields)
		{
			// A handle of 0 means parsing failed. The message comes from LlExprError. A valid
			// handle is freed after evaluation.
			int Handle = Core.LlExprParse(expression, includeFields);
			if (Handle != 0)
			{
				object Value = Core.LlExprEvaluateVar(Handle);
				Core.LlExprFree(Handle);
				return Value;
			}
			throw new LL_Expression_Exception(string.Format("Expression invalid: \"{0}\"", Core.LlExprError()));
		}

		// PROPERTIES

		/// <summary>
		/// Allows to add custom designer funtions.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Allows to add custom designer funtions."),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			EditorAttribute(typeof(CollectionEditor), typeof(UITypeEditor))]
		public DesignerFunctionCollection DesignerFunctions { get {return m_DesignerFunctions;} } 

		/// <summary>
		/// Allows to add custom designer objects.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Allows to add custom designer objects."),
			EditorAttribute(typeof(CollectionEditor), typeof(UITypeEditor)),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DesignerObjectCollection DesignerObjects { get {return m_DesignerObjects;} }

		/// <summary>
		/// Set the ListLabelDocument control.
		/// </summary>
		[LlCategory(CategoryPrint), Description("Set the ListLabelDocument control."), 
			EditorAttribute(typeof(PreviewControlEditor), typeof(UITypeEditor))]
		public object PreviewControl { get {return m_PreviewControl;} set {m_PreviewControl = value;} } 

		/// <summary>
		/// Access to the internal List &amp; Label core methods.
		/// </summary>
		[Description("Access to the internal List & Label core methods."), Browsable(false)]
		public LlCore Core { get {return m_Core;} }

		/// <summary>
		/// Sets your personal license information. Important: Has to be set before redistribution.
		/// </summary>
		[LlCategory(CategoryConfigurations), Description("Sets your personal license information. Important: Has to be set before redistribution."), Browsable(true), DefaultValue("")]
		public string LicensingInfo { get {return m_sLicensingInfo;} set {Core.LlSetOptionString(LlOptionString.LicensingInfo, value); m_sLicensingInfo = value; } }
		
		/// <summary>
		/// Sets a password for encryption of the project files
		/// </summary>
		[LlCategory(CategoryConfigurations), Description("Sets a password for encryption of the project files"), Browsable(true), DefaultValue("")]
		public string ProjectPassword { get {return m_sProjectPassword;} set {Core.LlSetOptionString(LlOptionString.ProjectPassword, value); m_sProjectPassword = value;} }

		/// <summary>
		/// Access and add fields
		/// </summary>
		[Description("Access and add fields"), Browsable(false)]
		public FieldCollection Fields { get {return m_Fields;} }
		
		/// <summary>
		/// Access and add variables
		/// </summary>
		[Description("Access and add variables"), Browsable(false)]
		public VariableCollection Variables { get {return m_Variables;} }

		/// <summary>
		/// Access and add chart fields
		/// </summary>
		[Description("Access and add chart fields"), Browsable(false)]
		public ChartFieldCollection ChartFields { get {return m_ChartFields;} }

		/// <summary>
		/// Sets the language for the configuration dialogs.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Sets the language for the configuration dialogs."), Localizable(true), DefaultValue(LlLanguage.Default)]
		public LlLanguage Language
		{ 
			get 
			{
				return m_Language;
			}
			set
			{
				// A language set in place of the current one replaces the culture the job was
				// opened with.
				if (value != this.m_Language)
					m_Culture = null;
				this.m_Language = value;

				// Changing the language reopens the job. Every job option is read out first and
				// written back afterwards, so the new job keeps the current settings. A handle of
				// -1 means no job is open yet, and only the defaults apply.
				bool bOpenJob = (Core.Handle != -1);
				string sLicensingInfo = this.LicensingInfo;
				string sProjectPassword = this.ProjectPassword;
				bool fHelpAvailable = this.HelpAvailable;
				bool fAutoMultiPage = this.AutoMultipage;
				bool fSpaceOptimization = this.SpaceOptimization;
				bool fVarsCaseSensitive = this.VarsCaseSensitive;
				bool fXlatVarNames = this.XlatVarNames;
				bool fNoPrintJobSupervision = this.NoPrintJobSupervision;
				bool fCreateInfo = this.CreateInfo;
				bool fAddVarsToFields = this.AddVarsToFields;
				bool fConvertCRLF = this.ConvertCRLF;
				bool fDelayTableHeader = this.DelayTableHeader;
				int iEMFResolution = this.EMFResolution;
				bool fMultipleTableLines = this.MultipleTableLines;
				LlNewExpressions expr = this.NewExpressions;
				bool fNoNoTableCheck = this.NoNoTableCheck;
				bool fNoParameterCheck = this.NoParameterCheck;
				bool fOfnDialogExplorer = this.OfnDialogExplorer;
				bool fSortVariables = this.SortVariables;
				LlStorageSystem fStorageSystem = this.StorageSystem;
				bool fSupportPageBreak = this.SupportPageBreak;
				LlTableColoring fTableColoring = this.TableColoring;
				bool fUseBarcodeSizes = this.UseBarcodeSizes;
				bool fUseHostprinter = this.UseHostprinter;
				bool fInterCharSpacing = this.InterCharSpacing;
				bool fIncludeFontDescent = this.IncludeFontDescent;
				bool fUseChartFields = this.UseChartFields;
				bool fEnableCallbacks = this.EnableCallbacks;
				LlDialog3DText dialog3DText = this.Dialog3DText;
				bool fCompressStorage = this.CompressStorage;
				int iPreviewZoom = this.PreviewZoom;
				LlTabStop tabStops = this.TabStops;
				LlDialogBitmapButton dialogButtons = this.DialogButtons;
				LlDialogFrame dialogFrame = this.DialogFrame;
				LlDialogMode dialogMode = this.DialogMode;

				if (bOpenJob)
				{
					// The callback is removed before closing, so no message reaches a closed job.
					if (m_EnableCallbacks)
						Core.LlSetNotificationCallback(null);
					Core.LlJobClose();
				}

				// MaxRtfVersion is set before LlJobOpen, since it is read when the job opens. This
				// is why the MaxRTFVersion setter reassigns Language.
				Core.LlSetOption(LlOption.MaxRtfVersion, m_MaxRTFVersion);
				if (m_Culture != null)
					Core.LlJobOpenLCID(m_Culture.LCID);
				else
					Core.LlJobOpen((int)Language);

				if (bOpenJob)
				{
					this.LicensingInfo = sLicensingInfo;
					this.ProjectPassword = sProjectPassword;
					this.HelpAvailable = fHelpAvailable;
					this.AutoMultipage = fAutoMultiPage;
					this.SpaceOptimization = fSpaceOptimization;
					this.VarsCaseSensitive = fVarsCaseSensitive;
					this.XlatVarNames = fXlatVarNames;
					this.CreateInfo = fCreateInfo;
					this.AddVarsToFields = fAddVarsToFields;
					this.ConvertCRLF = fConvertCRLF;
					this.DelayTableHeader = fDelayTableHeader;
					this.EMFResolution = iEMFResolution;
					this.MultipleTableLines = fMultipleTableLines;
					this.NewExpressions = expr;
					this.NoNoTableCheck = fNoNoTableCheck;
					this.NoParameterCheck = fNoParameterCheck;
					this.OfnDialogExplorer = fOfnDialogExplorer;
					this.SortVariables = fSortVariables;
					this.StorageSystem = fStorageSystem;
					this.SupportPageBreak = fSupportPageBreak;
					this.TableColoring = fTableColoring;
					this.UseBarcodeSizes = fUseBarcodeSizes;
					this.UseHostprinter = fUseHostprinter;
					this.InterCharSpacing = fInterCharSpacing;
					this.IncludeFontDescent = fIncludeFontDescent;
					this.UseChartFields = fUseChartFields;
					this.EnableCallbacks = fEnableCallbacks;
					this.Dialog3DText = dialog3DText;
					this.CompressStorage = fCompressStorage;
					this.PreviewZoom = iPreviewZoom;
					this.TabStops = tabStops;
					this.DialogButtons = dialogButtons;
					this.DialogFrame = dialogFrame;
					this.DialogMode = dialogMode;
					this.NoPrintJobSupervision = fNoPrintJobSupervision;
				}
				UpdateDlgboxMode();

				Core.LlSetDebug(m_Debug);
				if (m_EnableCallbacks)
				{
					// The callback is registered again because the new job does not inherit it
					// from the closed one.
					m_cb = new LlCallbackHandler(GeneralLlCallback);
					Core.LlSetNotificationCallback(m_cb);	//register callback for all events
					Core.LlSetOption(LlOption.CallbackMask, 0x7FFFFFFF); //send all messages to our call back
				}
			}
		}

		/// <summary>
		///  Allows to disable the List &amp; Label callbacks/ events for performance purposes.
		/// </summary>
		[LlCategory(CategoryConfigurations), Description("Allows to disable the List & Label callbacks/ events for performance purposes."), DefaultValue(true)]
		public bool EnableCallbacks { get { return m_EnableCallbacks; } set { m_EnableCallbacks = value; } }

		/// <summary>
		/// Sets the debug mode. You may link multiple options like "LlDebug.Enabled | LlDebug.LogToFile".
		/// </summary>
		[LlCategory(CategoryConfigurations), Description("Sets the debug mode. You may link multiple options like \"LlDebug.Enabled | LlDebug.LogToFile\"."), DefaultValue(LlDebug.Disabled)]
		public LlDebug Debug {
			get { return m_Debug; }
			set { Core.LlSetDebug(value); m_Debug = value; }
		}

		/// <summary>
		/// Sets the log file's path if log to file is enabled (Debug = LlDebug.Enabled | LlDebug.LogToFile.
		/// </summary>
		[LlCategory(CategoryConfigurations), Description("Sets the log file's path if log to file is enabled (Debug = LlDebug.Enabled | LlDebug.LogToFile."), Browsable(false)]
		public string DebugLogFilePath
		{
			get
			{
				// Any failure reading the path from the core returns null instead.
				try
				{
					return Core.LlGetOptionString(LlOptionString.LogFilePath);
				}
				catch
				{
					return null;
				}
			}
			set
			{
				// null is stored as an empty path.
				string newPath = value != null ? value : string.Empty;
				Core.LlSetOptionString(LlOptionString.LogFilePath, newPath);
			}
		}

		/// <summary>
		/// Determines whether button texts are displayed in 3D-style or not.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Determines whether button texts are displayed in 3D-style or not."), DefaultValue(LlDialog3DText.Texts_2D)]
		public LlDialog3DText Dialog3DText { get {return m_Dialog3DText;} set {m_Dialog3DText = value; UpdateDlgboxMode();} } 
		
		/// <summary>
		/// Determines whether button are displayed with bitmaps or not.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Determines whether button are displayed with bitmaps or not."), DefaultValue(LlDialogBitmapButton.Without_Bitmaps)]
		public LlDialogBitmapButton DialogButtons { get {return m_DialogButtons;} set {m_DialogButtons = value; UpdateDlgboxMode();} } 
		
		/// <summary>
		/// Sets different frame styles for List &amp; Label dialogs.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Sets different frame styles for List & Label dialogs."), DefaultValue(LlDialogFrame.Standard)]
		public LlDialogFrame DialogFrame { get {return m_DialogFrame;} set {m_DialogFrame = value; UpdateDlgboxMode();} } 

		/// <summary>
		/// Sets the dialog box style for List &amp; Label.
		/// </summary>
		[LlCategory(CategoryDesigner), Description(" Sets the dialog box style for List & Label."), DefaultValue(LlDialogMode.Office2003)]
		public LlDialogMode DialogMode { get {return m_DialogMode;} set {m_DialogMode = value; UpdateDlgboxMode();} }

		/// <summary>
		/// If true, variables are also displayed in field select dialogs.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("If true, variables are also displayed in field select dialogs."), DefaultValue(false)]
		public bool AddVarsToFields
		{
			get { return Core.LlGetOption(LlOption.AddVarsToFields) == 1; } 
			set { Core.LlSetOption(LlOption.AddVarsToFields, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// Page breaks are handled automatically by List &amp; Label. The user is still informed about page breaks.
		/// </summary>
		/// <remarks>Currently this property can only be set before (Custom)LlPrintStart.</remarks>
		[LlCategory(CategoryPrint), Description("Page breaks are handled automatically by List & Label. The user is still informed about page breaks."), DefaultValue(true)]
		public bool AutoMultipage
		{
			get { return Core.LlGetOption(LlOption.AutoMultiPage) == 1; } 
			set { Core.LlSetOption(LlOption.AutoMultiPage, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// The preview files are stored in a compressed format.
		/// </summary>
		[LlCategory(CategoryPreview), Description("The preview files are stored in a compressed format."), DefaultValue(false)]
		public bool CompressStorage
		{
			get { return Core.LlGetOption(LlOption.CompressStorage) == 1; } 
			set { Core.LlSetOption(LlOption.CompressStorage, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// CR-LF combinations in field and variable contents are changed to LF. This setting prevents doubled line feeds.
		/// </summary>
		[LlCategory(CategoryPrint), Description("CR-LF combinations in field and variable contents are changed to LF. This setting prevents doubled line feeds."), DefaultValue(false)]
		public bool ConvertCRLF
		{
			get { return Core.LlGetOption(LlOption.ConvertCRLF) == 1; } 
			set { Core.LlSetOption(LlOption.ConvertCRLF, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// If this property is set to TRUE, informations about the creation are being added to the project file. This information contains e.g. the date and List &amp; Label DLL version info.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("If this property is set to TRUE, informations about the creation are being added to the project file. This information contains e.g. the date and List & Label DLL version info."), DefaultValue(true)]
		public bool CreateInfo
		{
			get { return Core.LlGetOption(LlOption.SetCreationInfo) == 1; } 
			set { Core.LlSetOption(LlOption.SetCreationInfo, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// If this property is set to TRUE the header of a table will only be printed if data for the table is supplied.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("If this property is set to TRUE the header of a table will only be printed if data for the table is supplied."), DefaultValue(true)]
		public bool DelayTableHeader
		{
			get { return Core.LlGetOption(LlOption.DelayTableHeader) == 1;} 
			set { Core.LlSetOption(LlOption.DelayTableHeader, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// Sets the resolution for the temporary metafile, which is created during print to preview, printer or file, to 1/n mm.
		/// </summary>
		/// <remarks>If the value 0 is set, the resolution that is best fit to the page resolution is used. This value should not be changed on the fly.</remarks>
		[LlCategory(CategoryPrint), Description("Sets the resolution for the temporary metafile, which is created during print to preview, printer or file, to 1/n mm."), DefaultValue(0)]
		public int EMFResolution
		{
			get { return Core.LlGetOption(LlOption.EmfResolution); }
			set { Core.LlSetOption(LlOption.EmfResolution, value); }
		}

		/// <summary>
		/// Sets the code of the character that is used to divide an expression in multiple lines in the expression wizard. This value might have to be set when using List &amp; Label in foreign languages or character sets.
		/// </summary>
		/// <remarks>ASCII-code range: 1 - 254.</remarks>
		[LlCategory(CategoryRepres), Description("Sets the code of the character that is used to divide an expression in multiple lines in the expression wizard. This value might have to be set when using List & Label in foreign languages or character sets."), DefaultValue(LL_DEFAULT_EXPRSEP)]
		public int ExpressionSeparator
		{
			get 
			{ 
				return Core.LlGetOption(LlOption.ExpressionSeparatorRepresentationCode); 
			}
			set 
			{
				Core.LlSetOption(LlOption.ExpressionSeparatorRepresentationCode, value); 
			}
		}

		/// <summary>
		/// Determines whether to show help buttons or not.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Determines whether to show help buttons or not."), DefaultValue(true)]
		public bool HelpAvailable
		{
			get { return Core.LlGetOption(LlOption.HelpAvailable) == 1; } 
			set { Core.LlSetOption(LlOption.HelpAvailable, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// When using fonts with extreme descent the descent is added to the line height.
		/// </summary>
		/// <remarks>This ensures that no letters overlap when printing.</remarks>
		[LlCategory(CategoryPrint), Description("When using fonts with extreme descent the descent is added to the line height."), DefaultValue(false)]
		public bool IncludeFontDescent
		{
			get { return Core.LlGetOption(LlOption.IncludeFontDescent) == 1; } 
			set { Core.LlSetOption(LlOption.IncludeFontDescent, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// When using justified text the spacing between the individual characters can be varied. This yields a more harmonic justification.
		/// </summary>
		[LlCategory(CategoryPrint), Description("When using justified text the spacing between the individual characters can be varied. This yields a more harmonic justification."), DefaultValue(false)]
		public bool InterCharSpacing
		{
			get { return Core.LlGetOption(LlOption.InterCharSpacing) == 1; } 
			set { Core.LlSetOption(LlOption.InterCharSpacing, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// Character code of the character that represents a 'line break lock' in the designer. This value might have to be set when using List &amp; Label in foreign languages or character sets.
		/// </summary>
		[LlCategory(CategoryRepres), Description("Character code of the character that represents a 'line break lock' in the designer. This value might have to be set when using List & Label in foreign languages or character sets."), DefaultValue(LL_DEFAULT_ZA3)]
		public int LockNextChar
		{
			get 
			{ 
				return Core.LlGetOption(LlOption.LockNextCharRepresentationCode); 
			}
			set 
			{
				Core.LlSetOption(LlOption.LockNextCharRepresentationCode, value); 
			}
		}

		/// <summary>
		/// List &amp; Label uses the Windows RTF control. As there are different versions of this control, List &amp; Label has to know which version to use. With this property you provide the maximum version number for List &amp; Label to use.
		/// HEX0100: Version 1.0
		/// HEX0200: Version 2.0
		/// </summary>
		/// <remarks>RTF text concerning letter spacing, superscript and subscript can only be used from version 2 on. Default is set to 0x300.</remarks>
		[LlCategory(CategoryPrint), Description("List & Label uses the Windows RTF control. As there are different versions of this control, List & Label has to know which version to use. With this property you provide the maximum version number for List & Label to use.\nHEX0100: Version 1.0\nHEX0200: Version 2.0\n"), DefaultValue(0x300)]
		public int MaxRTFVersion
		{
			get { return m_MaxRTFVersion; }
			set
			{
				m_MaxRTFVersion = value;
				// Assigning Language to itself reopens the job so the new RTF version takes
				// effect. All options are kept.
				Language = Language;
			}
		}

		/// <summary>
		/// Sets the smallest length unit used by List &amp; Label.
		/// </summary>
		/// <remarks>LL_DEFAULT_UNIT is LL_TENTHOFAMM ... LL_HUNDREDTHOFINCH (default: inch)</remarks>
		[LlCategory(CategoryPrint), Description("Sets the smallest length unit used by List & Label."), DefaultValue(LlUnits.Millimeter_1_10)]
		public LlUnits Unit
		{
			get { return (LlUnits)Core.LlGetOption(LlOption.Units); }
			set { Core.LlSetOption(LlOption.Units, (int)value); }
		}

		/// <summary>
		/// Determines whether tables can contain multiple line definitions or not.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Determines whether tables can contain multiple line definitions or not."), DefaultValue(true)]
		public bool MultipleTableLines
		{
			get { return Core.LlGetOption(LlOption.MultipleTableLines) == 1; } 
			set { Core.LlSetOption(LlOption.MultipleTableLines, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// Determines what expression mode is used.
		/// </summary>
		/// <remarks>Setting this to Strict is recommended to get the highest Print performance. Requires an expression wizard dialog and requires more memory.</remarks>
		[LlCategory(CategoryDesigner), Description("Determines what expression mode is used."), DefaultValue(LlNewExpressions.Formula)]
		public LlNewExpressions NewExpressions
		{
			get { return (LlNewExpressions)Core.LlGetOption(LlOption.NewExpressions); } 
			set { Core.LlSetOption(LlOption.NewExpressions, (int)value); }
		}
		/// <summary>
		/// If a LL_PROJECT_TABLE typed project is loaded, List &amp; Label usually checks for a table and returns an error if there is none. If this option is set to TRUE, the check is ommited.
		/// </summary>
		/// <remarks>(Main purpose: time saving when using NewExpressions = LL_EXPRTYPE_DEFAULT mode).</remarks>
		[LlCategory(CategoryPrint), Description("If a LL_PROJECT_TABLE typed project is loaded, List & Label usually checks for a table and returns an error if there is none. If this option is set to TRUE, the check is ommited."), DefaultValue(false)]
		public bool NoNoTableCheck
		{
			get { return Core.LlGetOption(LlOption.NoNoTableCheck) == 1; } 
			set { Core.LlSetOption(LlOption.NoNoTableCheck, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// List &amp; Label usually checks all function parameters for validity. You may switch off this check by setting this property to TRUE. This can  provide a higher printing speed.
		/// </summary>
		/// <remarks>Do not change this property during printing process. If you set it to true, e.g. no types errors in expressions will be detected which may lead to GPFs. Please be sure you know what you are doing. Recommended for already testet projects with high print volume.</remarks>
		[LlCategory(CategoryPrint), Description("List & Label usually checks all function parameters for validity. You may switch off this check by setting this property to TRUE. This can  provide a higher printing speed."), DefaultValue(false)]
		public bool NoParameterCheck
		{
			get { return Core.LlGetOption(LlOption.NoParameterCheck) == 1; } 
			set { Core.LlSetOption(LlOption.NoParameterCheck, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// Windows 95 file dialogs (explorer style) are used.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Windows 95 file dialogs (explorer style) are used."), DefaultValue(true)]
		public bool OfnDialogExplorer
		{
			get { return Core.LlGetOption(LlOption.OpenFileDialog_Explorer) == 1; } 
			set { Core.LlSetOption(LlOption.OpenFileDialog_Explorer, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// This option is used to select the representation character for the 'phantom space'. A 'phantom space' is used to mark the position in a word where a line break may occur. This value might have to be set when using List &amp; Label in foreign languages or character sets.
		/// </summary>
		[LlCategory(CategoryRepres), Description("This option is used to select the representation character for the 'phantom space'. A 'phantom space' is used to mark the position in a word where a line break may occur. This value might have to be set when using List & Label in foreign languages or character sets."), DefaultValue(LL_DEFAULT_ZA2)]
		public int PhantomSpace
		{
			get 
			{ 
				return Core.LlGetOption(LlOption.PhantomspaceRepresentationCode); 
			}
			set 
			{
				Core.LlSetOption(LlOption.PhantomspaceRepresentationCode, value); 
			}
		}

		/// <summary>
		/// The dimension and position of the window at the last call of the preview.
		/// </summary>
		/// <remarks>You can set SW_SHOW_XXX, track,left,top,width, height to define the behavior. See List &amp; Label manual for detailed description on the topic of storing the dimension and position of the real data preview window. Units: pixel.</remarks>
		[LlCategory(CategoryPreview), Description("The dimension and position of the window at the last call of the preview."), DefaultValue(typeof(Rectangle), "-1,-1,1,1")]
		public Rectangle PreviewRectangle 
		{
			get
			{
				int left = Core.LlGetOption(LlOption.Preview_RectLeft), top = Core.LlGetOption(LlOption.Preview_RectTop), width = Core.LlGetOption(LlOption.Preview_RectWidth), height = Core.LlGetOption( LlOption.Preview_RectHeight );
				return new Rectangle(left, top, width, height);
			}
			set
			{
				Core.LlSetOption(LlOption.Preview_RectLeft, value.Left );
				Core.LlSetOption(LlOption.Preview_RectTop, value.Top );
				Core.LlSetOption(LlOption.Preview_RectWidth, value.Width );
				Core.LlSetOption(LlOption.Preview_RectHeight, value.Height );
			}
		}

		/// <summary>
		/// Initial real data preview zoom factor in percents.
		/// </summary>
		[LlCategory(CategoryPreview), Description("Initial real data preview zoom factor in percents."), DefaultValue(100)]
		public int PreviewZoom
		{
			get { return Core.LlGetOption(LlOption.Preview_Zoom_Percent); } 
			set {Core.LlSetOption(LlOption.Preview_Zoom_Percent, value); }
		}

		/// <summary>
		/// Fields and variables are ordered alphabetically in the selection dialogs.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Fields and variables are ordered alphabetically in the selection dialogs."), DefaultValue(true)]
		public bool SortVariables
		{
			get { return Core.LlGetOption(LlOption.SortVariables) == 1; } 
			set { Core.LlSetOption(LlOption.SortVariables, Convert.ToInt32(value)); }

		}

		/// <summary>
		/// If set to TRUE, multiple blanks in text are optimized. The property affects only texts created afterwards.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("If set to TRUE, multiple blanks in text are optimized. The property affects only texts created afterwards."), DefaultValue(true)]
		public bool SpaceOptimization
		{
			get { return Core.LlGetOption(LlOption.SpaceOptimization) == 1; } 
			set { Core.LlSetOption(LlOption.SpaceOptimization, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// Determines whether the uses the old (multiple files) or new (single file) method to store data for preview.
		/// </summary>
		[LlCategory(CategoryPreview), Description("Determines whether the uses the old (multiple files) or new (single file) method to store data for preview."), DefaultValue(LlStorageSystem.SingleFile)]
		public LlStorageSystem StorageSystem
		{
			get { return (LlStorageSystem)Core.LlGetOption(LlOption.StorageSystem); } 
			set { Core.LlSetOption(LlOption.StorageSystem, (int)value); }
		}

		/// <summary>
		/// Determines whether the 'page break' check box is shown and can be checked by the user.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Determines whether the 'page break' check box is shown and can be checked by the user."), DefaultValue(true)]
		public bool SupportPageBreak
		{
			get { return Core.LlGetOption(LlOption.SupportPagebreak) == 1; } 
			set { Core.LlSetOption(LlOption.SupportPagebreak, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// This property sets the table coloring mode.
		/// </summary>
		[LlCategory(CategoryPrint), Description("This property sets the table coloring mode."), DefaultValue(LlTableColoring.ListLabel)]
		public LlTableColoring TableColoring
		{
			get { return (LlTableColoring)Core.LlGetOption(LlOption.TableColoring); }
			set { Core.LlSetOption(LlOption.TableColoring, (int)value); }
		}

		/// <summary>
		/// This property sets the char representing the tab.
		/// </summary>
		[LlCategory(CategoryRepres), Description("This property sets the char representing the tab."), DefaultValue(LL_DEFAULT_ZA4)]
		public int Tab
		{
			get { return Core.LlGetOption(LlOption.TabRepresentationCode); }
			set { Core.LlSetOption(LlOption.TabRepresentationCode, value); }
		}

		/// <summary>
		/// Determines what to do with tabulators.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Determines what to do with tabulators."), DefaultValue(LlTabStop.Delete)]
		public LlTabStop TabStops
		{
			get { return (LlTabStop)Core.LlGetOption(LlOption.TabStops);}
			set { Core.LlSetOption(LlOption.TabStops, (int)value); }
		}

		/// <summary>
		/// Sets the code of the character that is used to embrace text saved in the project file. Thus this character may not occur in the normal text.This value might have to be set when using List &amp; Label in foreign languages or character sets.
		/// </summary>
		/// <remarks>This also must apply to languages with more than 256 characters!</remarks>
		[LlCategory(CategoryRepres), Description("Sets the code of the character that is used to embrace text saved in the project file. Thus this character may not occur in the normal text.This value might have to be set when using List & Label in foreign languages or character sets."), DefaultValue(LL_DEFAULT_ZA1)]
		public int TextQuote
		{
			get { return Core.LlGetOption(LlOption.TextquoteRepresentationCode); }
			set { Core.LlSetOption(LlOption.TextquoteRepresentationCode, value); }
		}

		/// <summary>
		/// If this Proberty is set to TRUE, the sizes of the barcode bars are printed according to the respective standard.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("If this Proberty is set to TRUE, the sizes of the barcode bars are printed according to the respective standard."), DefaultValue(false)]
		public bool UseBarcodeSizes
		{
			get { return Core.LlGetOption(LlOption.UseBarcodeSizes) == 1; } 
			set { Core.LlSetOption(LlOption.UseBarcodeSizes, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// If this Property is set to TRUE, the data is supplied to charting objects via the Chart-API. If set to NO, chart objects and table objects are sharing the same data.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("If this Property is set to TRUE, the data is supplied to charting objects via the Chart-API. If set to NO, chart objects and table objects are sharing the same data."), DefaultValue(false)]
		public bool UseChartFields
		{
			get { return Core.LlGetOption(LlOption.UseChartFields) == 1; } 
			set { Core.LlSetOption(LlOption.UseChartFields, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// Enables the host application to offer its own printer DC and override the List &amp; Label printing managment in this way. If this option is set to TRUE, the Hostprinter event is triggered.
		/// </summary>
		/// <remarks>Used only with event HostPrinter.</remarks>
		[LlCategory(CategoryPrint), Description("Enables the host application to offer its own printer DC and override the List & Label printing managment in this way. If this option is set to TRUE, the Hostprinter event is triggered."), DefaultValue(false)]
		public bool UseHostprinter
		{
			get { return Core.LlGetOption(LlOption.UseHostprinter) == 1; } 
			set { Core.LlSetOption(LlOption.UseHostprinter, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// If set to TRUE, variable and field names are treated case sensitive.
		/// </summary>
		[LlCategory(CategoryDesigner), Description("If set to TRUE, variable and field names are treated case sensitive."), DefaultValue(false)]
		public bool VarsCaseSensitive
		{
			get { return Core.LlGetOption(LlOption.VarsCaseSensitive) == 1; } 
			set { Core.LlSetOption(LlOption.VarsCaseSensitive, Convert.ToInt32(value)); }
		}

		/// <summary>
		/// Symbol-characters in variable- and fieldnames are transformed automatically to underscores "_".
		/// </summary>
		[LlCategory(CategoryDesigner), Description("Symbol-characters in variable- and fieldnames are transformed automatically to underscores \"_\"."), DefaultValue(true)]
		public bool XlatVarNames
		{
			get { return Core.LlGetOption(LlOption.XlatVarnames) == 1; } 
			set { Core.LlSetOption(LlOption.XlatVarnames, Convert.ToInt32(value)); }
		}
		/// <summary>
		/// Suppress spooler supervision for print out.
		/// </summary>
		/// <remarks>If this is set to true, spooler is not informed about printout. According to this any error (like printer has no paper, is offline, etc.) is only reported via print job callback. Print Mode PM_PRINTER doesn't display default printer error message box. FALSE (supervision is default).</remarks>
		[LlCategory(CategoryPrint), Description("Suppress spooler supervision for print out."), DefaultValue(false)]
		public bool NoPrintJobSupervision
		{
			get { return Core.LlGetOption(LlOption.NoPrintJobSupervision) == 1; }
			set { Core.LlSetOption(LlOption.NoPrintJobSupervision, Convert.ToInt32(value)); }
		}
		/// <summary>
		/// Can be used to enable the legacy databinding mode. Compatibility option only.
		/// </summary>
		[LlCategory(CategoryData), Description("Can be used to enable the legacy databinding mode. Compatibility option only."), DefaultValue(true), Browsable(true)]
		public bool AdvancedDataBinding { get { return m_bAdvancedDataBinding; } set { m_bAdvancedDataBinding = value; } }

		/// <summary>
		/// Export options hashtable.
		/// </summary>
		[LlCategory(CategoryData), Description("Export options hashtable."), Browsable(false)]
		public Hashtable ExportOptions {get{ return m_ExportOptions; } }

		/// <summary>
		/// This prints one DataView as a table at the given nesting level. It recurses into child
		/// tables on request and returns the last LlPrintFieldsEnd result, so the caller can tell
		/// whether another table must follow.
		/// </summary>
		private int PrintDataView(DataView view, int Level, int CurrentTableNo, string sPrintBoxInfo)
		{
			int returnValue = 0;
			if (view.Count > 0)
			{
				// The root table count divides 100 into equal bands, one per root table. With 4
				// root tables each band is 25; the third table's row 10 of 40 reports 25*2 +
				// 25*10/40, rounded, which is 56. Child levels never update the box.
				int percentPerRootTable = 100/Core.LlPrintDbGetRootTableCount();
				int dataSourceCount = view.Count;
				IEnumerator rowEnumerator = view.GetEnumerator();
				rowEnumerator.Reset();
				int i = 0;
				while (rowEnumerator.MoveNext())
				{
					DataRowView row = (DataRowView)rowEnumerator.Current;
					DefineData(row.Row, Level);
					if (Level == 0)
					{
						// Only level 0 drives the progress box. Child views are called with
						// CurrentTableNo 0, so using their index here would give a negative
						// offset.
						int CurrentInfoValue = percentPerRootTable*(CurrentTableNo-1)+Convert.ToInt32((((double)i)/((double)dataSourceCount))*percentPerRootTable);
						Core.LlPrintSetBoxText(sPrintBoxInfo, CurrentInfoValue); 
					}
					// The new-line event fires before every LlPrintFields, including each retry
					// after a page flush. Handlers can then redefine virtual fields for the line
					// that is actually printed.
					this.OnAutoDefineNewLine(new AutoDefineNewLineEventArgs(false));
					// LlPrintFields reports a page end as LL_RESULT_PAGEEND_MANUALFLUSH. The same
					// row must then be printed again on the next page, after LlPrint has started
					// it.
					returnValue = Core.LlPrintFields();
					while (returnValue == LL_RESULT_PAGEEND_MANUALFLUSH)
					{
						this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));
						Core.LlPrint();
						this.OnAutoDefineNewLine(new AutoDefineNewLineEventArgs(false));
						returnValue = Core.LlPrintFields();
					}
					// Once the start page is past the last page, the selected range has been
					// printed. The remaining rows are skipped, but LlPrintFieldsEnd below still
					// runs.
					if (Core.LlPrintGetOption(LlPrintOption.StartPage) > Core.LlPrintGetOption(LlPrintOption.LastPage))
					{
						break;
					}
					// LL_RESULT_CHILDTABLE_DOWN asks for the rows of a sub-table of the current
					// row. Each nested call returns the result of its own LlPrintFieldsEnd, which
					// may ask for the next child table of the same row again.
					while (returnValue == LL_RESULT_CHILDTABLE_DOWN)
					{
						// The engine names the relation to follow, so that relation must exist in
						// m_oDataSet.Relations under the same name passed to LlDbAddTableRelation.
						DataView newView = row.CreateChildView(m_oDataSet.Relations[Core.LlPrintDbGetCurrentTableRelation()]);
						if (newView == null)
						{
							LLException.CheckReturn(LL_ERR_TABLE_UNKNOWN);
						}
						
						if (m_oDataViewManager != null)
						{
							// Child views made through a relation do not pick up DataViewManager
							// filters. The table's RowFilter is copied so detail rows match what
							// the manager shows.
							newView.RowFilter = m_oDataViewManager.DataViewSettings[newView.Table.TableName].RowFilter;
						}
						// An empty sort order leaves the child view in relation order.
						string sSortOrder = Core.LlPrintDbGetCurrentTableSortOrder();
						if (sSortOrder != null && sSortOrder.Length > 0)
						{
							newView.Sort = sSortOrder;
						}
						returnValue = PrintDataView(newView, Level + 1, 0, sPrintBoxInfo);
					}
					i++;
					// This guard stops the loop if the enumerator yields more rows than the count
					// taken before it started.
					if (i > dataSourceCount)
					{
						break;
					}
				}
			}
			// LlPrintFieldsEnd runs even for an empty view, so footers and the table end are
			// always emitted. It repeats while it keeps asking for another page.
			returnValue = Core.LlPrintFieldsEnd();
			while (returnValue == LL_RESULT_PAGEEND_MANUALFLUSH)
			{
				this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));
				returnValue = Core.LlPrintFieldsEnd();
			}
			return returnValue;
		}
		private void DefineData(DataRow Row, int Level)
		{
			DefineData(Row, string.Empty, Level, 0);
		}
		private void DefineData(DataRow Row, string Prefix, int Level, int RecursionLevel)
		{
			if (RecursionLevel == 0)
			{
				m_VisitedRelations.Clear();
			}
			// Columns are declared only when the layout uses something from this table, or when a
			// prefix is present (a parent reached through a relation). This keeps unused tables
			// from being declared on every row.
			if ( ( !(Prefix == null || Prefix.Length == 0) ) ||
				Core.LlPrintIsFieldUsed(Row.Table.TableName+"*") || Core.LlPrintIsVariableUsed( Row.Table.TableName+"*" ) )
			{
				// At level 0 in AsVariables mode the master row becomes variables; every other
				// level becomes fields.
				if (Level != 0 || (Level == 0 && AutoMasterMode != LlAutoMasterMode.AsVariables))
				{
					if (Prefix == null || Prefix.Length == 0)
					{
						Fields.AddFromDataRow(Row, this.AutoDefineField);
					}
					else
					{
						Fields.AddFromDataRow(Row, Prefix, this.AutoDefineField);
					}
				}
				else if (Level == 0 && AutoMasterMode == LlAutoMasterMode.AsVariables)
				{
					if (Prefix == null || Prefix.Length == 0)
					{
						Variables.AddFromDataRow(Row, this.AutoDefineVariable);
					}
					else
					{
						Variables.AddFromDataRow(Row, Prefix, this.AutoDefineVariable);
					}
				}
				foreach(DataRelation relation in m_oDataSet.Relations)
				{
					if (Row.Table.TableName == relation.ChildTable.TableName)
					{
						string sRelationName = relation.ChildTable.TableName + "." + relation.ChildColumns[0].ColumnName + "@" + relation.ParentTable.TableName + "." + relation.ParentColumns[0].ColumnName;
						// The visited set keeps cyclic or repeated relations from recursing
						// forever within one row.
						if (!m_VisitedRelations.Contains(sRelationName))
						{
							m_VisitedRelations.Add(sRelationName);
							string sNewPrefix;
							if (Prefix == null || Prefix.Length == 0)
							{
								sNewPrefix = sRelationName + ":";
							}
							else
							{
								if (!Prefix.EndsWith(":"))
								{
									sNewPrefix = Prefix + "." + relation.ChildColumns[0].ColumnName + "@" + relation.ParentTable.TableName + "." + relation.ParentColumns[0].ColumnName + ":";
								}
								else
								{
									sNewPrefix = Prefix + relation.ChildTable.TableName + "." + relation.ChildColumns[0].ColumnName + "@" + relation.ParentTable.TableName + "." + relation.ParentColumns[0].ColumnName + ":";
								}
							}
							// Parents are only walked when the layout references something under
							// the new prefix, so deep relation chains cost nothing unless they are
							// used.
							if (Core.LlPrintIsFieldUsed(sNewPrefix + "*") || Core.LlPrintIsVariableUsed(sNewPrefix + "*"))
							{
								DataRow ParentDataRow = Row.GetParentRow(relation);
								// When there is no parent row, an empty row of the parent table
								// stands in. This keeps the prefixed fields declared with default
								// values rather than missing.
								if (ParentDataRow == null)
								{
									ParentDataRow = GetSchemaRow(relation.ParentTable);
								}
								DefineData(ParentDataRow, sNewPrefix, Level, RecursionLevel + 1);
							}
						}
					}
				} 
			}
		}

		/// <summary>
		/// NewRow returns a detached row whose columns hold their defaults. It is used when a table
		/// has no rows, so the column names can still be declared.
		/// </summary>
		protected DataRow GetSchemaRow(DataTable dt)
		{
			
			return dt.NewRow();
		}

		/// <summary>
		/// This declares the table structure to the engine before design or print: tables, their
		/// fields (from the first row or an empty schema row), ASC and DESC sort orders per column,
		/// and relations. Each item passes through the matching AutoDefine event so it can be
		/// suppressed or renamed.
		/// </summary>
		protected virtual void PassDataStructure()
		{
			// LlDbAddTable with null clears the tables declared earlier, so repeated calls do not
			// add tables twice.
			Core.LlDbAddTable(null);
			if (DataSource is DataViewManager)
			{
				DataViewManager dvm = ((DataViewManager)DataSource);
				m_oDataSet = dvm.DataSet;
				m_oDataViewManager = dvm;
			}
			else if (DataSource is DataSet)
			{
				m_oDataSet = DataSource as DataSet;
				m_oDataViewManager = null;
			}
			// Without a DataMember every table in the set is a root candidate (level 1) and every
			// relation is declared. With a DataMember only that table and its descendants are
			// declared.
			if (DataMember == null || DataMember.Length == 0)
			{
				foreach (DataTable dataTable in m_oDataSet.Tables)
				{
					AutoDefineDataItemEventArgs eventArgs = new AutoDefineDataItemEventArgs(dataTable.TableName, dataTable.TableName, "");
					OnAutoDefineTable(eventArgs);
					if (!eventArgs.Suppress)
					{
						Core.LlDbAddTable(dataTable.TableName, eventArgs.DisplayName);
						if (m_oDataViewManager == null)
						{
							if (dataTable.Rows.Count > 0)
							{
								DefineData(dataTable.DefaultView[0].Row, 1);
							}
							else
							{
								DefineData(GetSchemaRow(dataTable), 1);
							}
						}
						else
						{
							DataView newDataView = m_oDataViewManager.CreateDataView(dataTable);
							if (newDataView.Count > 0)
							{
								DefineData(newDataView[0].Row, 1);
							}
							else
							{
								DefineData(GetSchemaRow(newDataView.Table), 1);
							}
						}
						foreach (DataColumn dataColumn in dataTable.Columns)
						{
							// Each column gets two sort orders, "Col ASC" and "Col DESC". The
							// names match DataView.Sort syntax, so the engine's choice can be
							// assigned back to newView.Sort unchanged.
							AutoDefineDataItemEventArgs ascEventArgs = new AutoDefineDataItemEventArgs(dataTable.TableName, dataColumn.ColumnName + " ASC", dataColumn.ColumnName + " [+]");
							OnAutoDefineTableSortOrder(ascEventArgs);
							if (!ascEventArgs.Suppress)
							{
								Core.LlDbAddTableSortOrder(dataTable.TableName, ascEventArgs.Name, ascEventArgs.DisplayName);
							}
							AutoDefineDataItemEventArgs descEventArgs = new AutoDefineDataItemEventArgs(dataTable.TableName, dataColumn.ColumnName + " DESC", dataColumn.ColumnName + " [-]");
							OnAutoDefineTableSortOrder(descEventArgs);
							if (!descEventArgs.Suppress)
							{
								Core.LlDbAddTableSortOrder(dataTable.TableName, descEventArgs.Name, descEventArgs.DisplayName);
							}
						}
					}
				}
				foreach (DataRelation dataRelation in m_oDataSet.Relations)
				{
					AutoDefineDataItemEventArgs eventArgs = new AutoDefineDataItemEventArgs("", dataRelation.RelationName, "");
					OnAutoDefineTableRelation(eventArgs);
					if (!eventArgs.Suppress)
					{
						Core.LlDbAddTableRelation(dataRelation.ChildTable.TableName, dataRelation.ParentTable.TableName, dataRelation.RelationName, eventArgs.DisplayName);
					}
				}
			}
			else
			{
				// An unknown DataMember is reported as LL_ERR_TABLE_UNKNOWN through
				// LLException.CheckReturn.
				if (m_oDataSet.Tables[DataMember] == null)
				{
					LLException.CheckReturn(LL_ERR_TABLE_UNKNOWN);
				}
				AutoDefineDataItemEventArgs eventArgs = new AutoDefineDataItemEventArgs(DataMember, DataMember, "");
				OnAutoDefineTable(eventArgs);
				if (!eventArgs.Suppress)
				{
					Core.LlDbAddTable(DataMember, eventArgs.DisplayName);
					// In AsVariables mode the DataMember table is made the master table. Its row
					// becomes variables and its children print as tables.
					if (AutoMasterMode == LlAutoMasterMode.AsVariables)
					{
						Core.LlDbSetMasterTable(DataMember);
					}
					DataTable dt = m_oDataSet.Tables[DataMember];
					if (m_oDataViewManager == null)
					{
						if (dt.DefaultView.Count > 0)
						{
							DefineData(dt.DefaultView[0].Row, 0);
						}
						else
						{
							DefineData(GetSchemaRow(dt), 0);
						}
					}
					else
					{
						DataView newDataView = m_oDataViewManager.CreateDataView(dt);
						if (newDataView.Count > 0)
						{
							DefineData(newDataView[0].Row, 0);
						}
						else
						{
							DefineData(GetSchemaRow(newDataView.Table), 0);
						}
					}
					foreach (DataColumn dataColumn in dt.Columns)
					{
						AutoDefineDataItemEventArgs ascEventArgs = new AutoDefineDataItemEventArgs(dt.TableName, dataColumn.ColumnName + " ASC", dataColumn.ColumnName + " [+]");
						OnAutoDefineTableSortOrder(ascEventArgs);
						if (!ascEventArgs.Suppress)
						{
							Core.LlDbAddTableSortOrder(dt.TableName, ascEventArgs.Name, ascEventArgs.DisplayName);
						}
						AutoDefineDataItemEventArgs descEventArgs = new AutoDefineDataItemEventArgs(dt.TableName, dataColumn.ColumnName + " DESC", dataColumn.ColumnName + " [-]");
						OnAutoDefineTableSortOrder(descEventArgs);
						if (!descEventArgs.Suppress)
						{
							Core.LlDbAddTableSortOrder(dt.TableName, descEventArgs.Name, descEventArgs.DisplayName);
						}
					}
				}
				// Child tables are declared recursively from the DataMember table down.
				DefineChildTables(m_oDataSet.Tables[DataMember]);
			}
		}

		/// <summary>
		/// This declares every table reachable through child relations, depth first, with fields,
		/// sort orders and the relation itself. definedTables only removes duplicates among one
		/// table's direct relations; a table reachable by two paths can be declared again further
		/// down.
		/// </summary>
		protected virtual void DefineChildTables(DataTable dt)
		{
			ArrayList definedTables = new ArrayList();
			foreach (DataRelation relation in dt.ChildRelations)
			{
				if (!definedTables.Contains(relation.ChildTable.TableName))
				{
					definedTables.Add(relation.ChildTable.TableName);
					AutoDefineDataItemEventArgs eventArgs = new AutoDefineDataItemEventArgs(relation.ChildTable.TableName, relation.ChildTable.TableName, "");
					OnAutoDefineTable(eventArgs);
					if (!eventArgs.Suppress)
					{
						Core.LlDbAddTable(relation.ChildTable.TableName, eventArgs.DisplayName);
						if (m_oDataViewManager == null)
						{
							if (relation.ChildTable.DefaultView.Count > 0)
							{
								DefineData(relation.ChildTable.DefaultView[0].Row, 1);
							}
							else
							{
								DefineData(GetSchemaRow(relation.ChildTable), 1);
							}
						}
						else
						{
							DataView newDataView = m_oDataViewManager.CreateDataView(relation.ChildTable);
							if (newDataView.Count > 0)
							{
								DefineData(newDataView[0].Row, 1);
							}
							else
							{
								DefineData(GetSchemaRow(newDataView.Table), 1);
							}
						}
						foreach (DataColumn dataColumn in relation.ChildTable.Columns)
						{
							AutoDefineDataItemEventArgs ascEventArgs = new AutoDefineDataItemEventArgs(relation.ChildTable.TableName, dataColumn.ColumnName + " ASC", dataColumn.ColumnName + " [+]");
							OnAutoDefineTableSortOrder(ascEventArgs);
							if (!ascEventArgs.Suppress)
							{
								Core.LlDbAddTableSortOrder(relation.ChildTable.TableName, ascEventArgs.Name, ascEventArgs.DisplayName);
							}
							AutoDefineDataItemEventArgs descEventArgs = new AutoDefineDataItemEventArgs(relation.ChildTable.TableName, dataColumn.ColumnName + " DESC", dataColumn.ColumnName + " [-]");
							OnAutoDefineTableSortOrder(descEventArgs);
							if (!descEventArgs.Suppress)
							{
								Core.LlDbAddTableSortOrder(relation.ChildTable.TableName, descEventArgs.Name, descEventArgs.DisplayName);
							}
						} 

						AutoDefineDataItemEventArgs relationEventArgs = new AutoDefineDataItemEventArgs("", relation.RelationName, "");
						OnAutoDefineTableRelation(relationEventArgs);
						if (!relationEventArgs.Suppress)
						{
							Core.LlDbAddTableRelation(relation.ChildTable.TableName, relation.ParentTable.TableName, relation.RelationName, relationEventArgs.DisplayName);
						}
                        // This recursion follows the child table's own relations. A cycle of
                        // relations would not end here.
                        DefineChildTables(m_oDataSet.Tables[relation.ChildTable.TableName]);
                    }
				}
			}
		} 

		/// <summary>
		/// This is the designer path for DataSet or DataViewManager sources in master/detail list
		/// mode. The structure is declared first, then one new-page and one new-line event in
		/// design mode let handlers add virtual elements before the designer opens.
		/// </summary>
		protected virtual void AdvancedAutoDesign(string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			if (IsRunningInWebApp())
			{
				throw new LL_NoWebDesigner_Exception("The Designer is not available in web applications. Make sure to deploy predefined projects or a Winforms application for design.");
			}
			this.PassDataStructure();
			string projectToDisplay = projectFile;
			if (showFileSelect == true)
			{
				Core.LlSelectFileDlgTitleEx((IntPtr)GetActiveWindow(), designerTitle, projectType, ref projectToDisplay);
			}
			this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(true));
			this.OnAutoDefineNewLine(new AutoDefineNewLineEventArgs(true));
			// The project type is always List here, since AutoDesign only takes this path for list
			// projects.
			Core.LlDefineLayout((IntPtr)GetActiveWindow(), designerTitle, LlProject.List, projectToDisplay);
		}

		/// <summary>
		/// This prints a list from a DataSet with master/detail. In AsVariables mode the whole
		/// project runs once per master row: variables come from the row, the engine's tables from
		/// its child views, and the project state is reset between rows. In AsFields or None mode
		/// the root tables print once.
		/// </summary>
		protected virtual void AdvancedAutoPrint(string projectFile, bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, IntPtr windowHandle, string dialogTitle, bool showPrintOptions, string tempPath)
		{
			bool bPreview = (printMode == LlPrintMode.Preview);
			int totalCount = 0;
            // A null temp path leaves the engine's current preview directory alone. The path is
            // set again below once preview is known.
            if (tempPath != null)
            {
                Core.LlPreviewSetTempPath(tempPath);
            }
            if (DataSource is DataViewManager)
			{
				DataViewManager dvm = ((DataViewManager)DataSource);
				m_oDataSet = dvm.DataSet;
				m_oDataViewManager = dvm;
			}
			else if (DataSource is DataSet)
			{
				m_oDataSet = DataSource as DataSet;
				m_oDataViewManager = null;
			}
			if (printMode == LlPrintMode.PreviewControl)
			{
				PrintPreviewControl pp = PreviewControl as PrintPreviewControl;
				if (pp != null)
				{
					if (pp.Document != null)
						pp.Document.Dispose();
				}
				else
				{
					ListLabelPreviewControl llp = PreviewControl as ListLabelPreviewControl;
					if (llp != null)
						llp.FileName = "";
				}
			}
			string projectToDisplay = projectFile;
			bool isMasterAsVariables = (AutoMasterMode == LlAutoMasterMode.AsVariables);
			int currentIndex = 0;
			DataTable dt = null;
			DataRowView dr = null;
			IEnumerator masterRows = null;
			// Master rows only exist when a DataMember is set. totalCount comes from the same view
			// that is enumerated, so the percent stays within 0..100.
			if (DataMember != null && DataMember.Length > 0)
			{
				dt = m_oDataSet.Tables[DataMember];
				if (m_oDataViewManager == null)
				{
					masterRows = dt.DefaultView.GetEnumerator();
					totalCount = dt.DefaultView.Count;
				}
				else
				{
					DataView newDataView = m_oDataViewManager.CreateDataView(dt);
					masterRows = newDataView.GetEnumerator();
					totalCount = newDataView.Count;
				}
			}
			if (showFileSelect && !IsRunningInWebApp())
			{
				Core.LlSelectFileDlgTitleEx((IntPtr)GetActiveWindow(), dialogTitle, LlProject.List, ref projectToDisplay);
			}
			m_Core.FileNamePendingPrint = projectToDisplay;

			// The structure must be declared after the file is chosen and before
			// LlPrintWithBoxStart, because the engine needs the tables when it loads the project.
			this.PassDataStructure();
			this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(true));
			this.OnAutoDefineNewLine(new AutoDefineNewLineEventArgs(true));
			// In a web application no file dialog is shown, so an empty project file can only
			// fail. This is raised before any print job is started.
			if (IsRunningInWebApp() && projectFile == "")
			{
				throw new LL_CfgNotFound_Exception("Make sure to set the AutoDesignerFile property to the project of your choice!");
			}
			Core.LlPrintWithBoxStart(LlProject.List, projectToDisplay, printMode, boxType, (IntPtr)GetActiveWindow(), dialogTitle);
			// Web print jobs need somewhere to send the output. This check runs after start, so
			// the print job is ended before the exception leaves.
			if (IsRunningInWebApp() && ExportOptions.Count == 0 && DefinePrintOptions == null)
			{
				Core.LlPrintEnd(0);
				throw new LL_NoDestination_Exception("No destination error - make sure to add \"Export.File\", \"Export.Target\" and \"Export.Path\" to the ExportOptions enumeration!");
			}

			// Export options are applied before the options dialog so the dialog shows them.
			// DefinePrintOptions runs after, so its settings win.
			SetExportOptions();
			OnDefinePrintOptions(EventArgs.Empty);
			if (showPrintOptions && !IsRunningInWebApp())
			{
				Core.LlPrintSetOption(LlPrintOption.Dialog_OnlyPrinterCopies, 1);
				Core.LlPrintOptionsDialog((IntPtr)GetActiveWindow(), dialogTitle);
				if ((printMode != LlPrintMode.PreviewControl))
				{
					// The user may switch to preview in the dialog. An explicit PreviewControl
					// target is kept.
					bPreview = (Core.LlPrintGetOption(LlPrintOption.Dialog_Destination) == LL_DEST_PREVIEW);
				}
			}
			string sPrinterName = string.Empty;
			string sPrinterPort = string.Empty;
			Core.LlPrintGetPrinterInfo(ref sPrinterName, ref sPrinterPort);
			string sPrinterInfoText;
			// The box text is the dialog title when one is given, otherwise the printer name.
			if (dialogTitle == null || dialogTitle.Length == 0)
			{
				sPrinterInfoText = sPrinterName;
			}
			else
			{
				sPrinterInfoText = dialogTitle;
			}
			if (bPreview || printMode == LlPrintMode.PreviewControl)
			{
				Core.LlPreviewSetTempPath(tempPath);
			}

			// AsVariables needs at least one master row. The first row is declared before the
			// first page so page headers can use it.
			if (isMasterAsVariables)
			{
				if (masterRows == null)
				{
					throw new LL_NoData_Exception("Please choose a data member when setting AutoMasterMode to AsVariables.");
				}
				masterRows.Reset();
				if (masterRows.MoveNext() == false)
				{
					throw new LL_NoData_Exception("Database contains no data or is not accessible.");
				}
				dr = ((DataRowView)masterRows.Current);
				DefineData(dr.Row, 0);
			}
			// With the master as variables its detail tables are one level deeper, so the root
			// views print at level 1.
			int sectionLevel;
			if (isMasterAsVariables)
			{
				sectionLevel = 1;
			}
			else
			{
				sectionLevel = 0;
			}
			this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));
			try
			{
				// LlPrint returns false while it needs another page for the variable part. Each
				// retry raises a new-page event first.
				while (!Core.LlPrint())
				{
					this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));
				}
			}
			catch (LL_CannotCreateTempFile_Exception)
			{
				throw new LL_CannotCreateTempFile_Exception("No sufficient rights to create a file. When printing to export, make sure you have assigned sufficient rights to Export.Path and Export.File");
			}

			// This loop ends when the selected page range is used up, or below when the master
			// rows run out.
			while (Core.LlPrintGetOption(LlPrintOption.StartPage) <= Core.LlPrintGetOption(LlPrintOption.LastPage))
			{
				int currentTableNo = 0;
				// A project with no root tables prints only its variable part for each master row.
				if (Core.LlPrintDbGetRootTableCount() != 0)
				{
					DataView newView;
					// The engine names the current root table and sort order each pass.
					// PrintDataView returns LL_RESULT_CHILDTABLE_DOWN while more root tables
					// follow, so the loop walks them in the layout's order. currentTableNo counts
					// them for the progress bands.
					do
					{
						DataTable currentTable = m_oDataSet.Tables[Core.LlPrintDbGetCurrentTable()];
						if (currentTable == null)
						{
							LLException.CheckReturn(LL_ERR_TABLE_UNKNOWN);
						}
						// In AsVariables mode a table reached through a relation must show only
						// the current master's children, so the child view of dr is used rather
						// than the whole table.
						if (isMasterAsVariables && Core.LlPrintDbGetCurrentTableRelation() != string.Empty)
						{
							newView = dr.CreateChildView(m_oDataSet.Relations[Core.LlPrintDbGetCurrentTableRelation()]);
							if (newView == null)
							{
								LLException.CheckReturn(LL_ERR_TABLE_UNKNOWN);
							}

							if (m_oDataViewManager != null)
							{
								newView.RowFilter = m_oDataViewManager.DataViewSettings[newView.Table.TableName].RowFilter;
							}
						}
						else if (m_oDataViewManager == null)
						{
							newView = currentTable.DefaultView;
						}
						else
						{
							newView = m_oDataViewManager.CreateDataView(currentTable);
						}
						string sSortOrder = Core.LlPrintDbGetCurrentTableSortOrder();
						if (sSortOrder != null && sSortOrder.Length > 0)
						{
							newView.Sort = sSortOrder;
						}
						currentTableNo ++;
					} while (this.PrintDataView(newView, sectionLevel, currentTableNo, sPrinterInfoText) == LL_RESULT_CHILDTABLE_DOWN);
				}
				if (!isMasterAsVariables)
				{
					break;
				}
				currentIndex += 1;
				bool moveOk = masterRows.MoveNext();
				// The currentIndex check stops at the count taken at start, even if the enumerator
				// yields more.
				if ((moveOk == false) || (currentIndex > totalCount))
				{
					break;
				}
				dr = ((DataRowView)masterRows.Current);
				// Progress follows master rows: row 3 of 12 reports 25.
				int percentComplete = Convert.ToInt32((Convert.ToDouble(currentIndex) / Convert.ToDouble(totalCount)) * 100);
				Core.LlPrintSetBoxText(sPrinterInfoText, percentComplete);
				// The project state is reset so each master row begins on fresh pages with its own
				// sums and counters. The next row's variables are declared before its first
				// LlPrint.
				Core.LlPrintResetProjectState();
				DefineData(dr.Row, 0);
				this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));
				while (!Core.LlPrint())
				{
					this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));
				} 
			}
			Core.LlPrintEnd(0);
			if (bPreview)
			{
				Core.LlPreviewDisplay(projectToDisplay, tempPath, (IntPtr)GetActiveWindow());
                Core.LlPreviewDeleteFiles(projectToDisplay, tempPath);
            }
			if (printMode == LlPrintMode.PreviewControl)
			{
				// The preview spool file is the project name with ".ll". When a temp path is set
				// it lives there, for example "C:\Tmp\report.ll" for "D:\Prj\report.lst". Every
				// supported preview target is loaded from it.
				string sSpoolFile = Path.ChangeExtension(projectToDisplay, ".ll");
				if (tempPath != "")
				{
					string fileName = Path.GetFileName(sSpoolFile);
					sSpoolFile = Path.Combine(tempPath, fileName);
				}

				if (PreviewControl != null)
				{
					PrintPreviewControl pp = PreviewControl as PrintPreviewControl;
					if (pp != null)
					{
						pp.Document = new ListLabelDocument(new PreviewFile(sSpoolFile, true));
					}
					PrintPreviewDialog pd = PreviewControl as PrintPreviewDialog;
					if (pd != null)
					{
						pd.Document = new ListLabelDocument(new PreviewFile(sSpoolFile, true));
					}
					ListLabelDocument ld = PreviewControl as ListLabelDocument;
					if (ld != null)
					{
						ld.PreviewFile = new PreviewFile(sSpoolFile, true);
					}
					ListLabelPreviewControl cl = PreviewControl as ListLabelPreviewControl;
					if (cl != null)
					{
						cl.FileName = sSpoolFile;
					}
				}
			}
		}
		// DATA BINDING STUFF
		
		/// <summary>
		/// The DataSet used for DataBinding.
		/// </summary>
		/// <remarks>Because the DataSource may be a DataSet, a DataTable, or a DataView, the DataMember property determines the specific table to bind to within a multi-member data source (it is mandatory).</remarks>
		[LlCategory(CategoryData), Description("The DataSet used for DataBinding."), DefaultValue(null), EditorAttribute(typeof(DataSourceEditor), typeof(UITypeEditor))]
		public object DataSource { get { return m_DataSource; } set { m_DataSource = value; } }

		/// <summary>
		/// The DataMember (TableName) used for DataBinding.
		/// </summary>
		[EditorAttribute(typeof(DataMemberEditor), typeof(UITypeEditor)), LlCategory(CategoryData), Description("The DataMember (TableName) used for DataBinding."), DefaultValue("")]
		public string DataMember { get { return m_DataMember; } set { m_DataMember = value; } }

		/// <summary>
		/// Filename of the List &amp; Label project file.
		/// </summary>
		[EditorAttribute(typeof(DesignerFileEditor), typeof(UITypeEditor)), LlCategory(CategoryData), Description("Filename of the List & Label project file."), DefaultValue("")]
		public string AutoDesignerFile { get { return m_AutoDesignerFile; } set { m_AutoDesignerFile = value; } }

		/// <summary>
		/// Sets the print destination for the databound mode.
		/// </summary>
		/// <remarks>Possible values are Preview, Export, PreviewControl or Print.</remarks>
		[LlCategory(CategoryData), Description("Sets the print destination for the databound mode."), DefaultValue( LlPrintMode.Preview )]
		public LlPrintMode AutoDestination { get { return m_AutoDestination; } set { m_AutoDestination = value; } }

		/// <summary>
		/// Sets the title for the printoptions dialog in databound mode.
		/// </summary>
		[LlCategory(CategoryData), Description("Sets the title for the printoptions dialog in databound mode."), DefaultValue("")]
		public string AutoDialogTitle { get { return m_AutoDialogTitle; } set { m_AutoDialogTitle = value; } }

		/// <summary>
		/// Sets the progress box type for the databound mode.
		/// </summary>
		/// <remarks>Possible values are Normalwait, NormalCancel, NormalMeter, SmallWait, SmallCancel, SmallMeter, None, NoneCancel, NoneMeter</remarks>
		[LlCategory(CategoryData), Description("Sets the progress box type for the databound mode."), DefaultValue(LlBoxType.NormalMeter)]
		public LlBoxType AutoBoxType { get { return m_AutoBoxType; } set { m_AutoBoxType = value; } }

		/// <summary>
		/// Sets the "mode" for the Master/Detail - print.
		/// </summary>
		/// <remarks>None indicates that there is no Master/Detail .. Possible values are None, AsFields and AsVariables.</remarks>
		[LlCategory(CategoryData), Description("Sets the \"mode\" for the Master/Detail - print."), DefaultValue(LlAutoMasterMode.None)]
		public LlAutoMasterMode AutoMasterMode { get { return m_AutoMasterMode; } set { m_AutoMasterMode = value; } }

		/// <summary>
		/// List &amp; Label project type, for the databound mode.
		/// </summary>
		/// <remarks>See Print method for projClassType.</remarks>
		[LlCategory(CategoryData), Description("List & Label project type, for the databound mode."), DefaultValue(LlProject.List)]
		public LlProject AutoProjectType { get { return m_AutoProjectType; } set { m_AutoProjectType = value;
			// Setting FileAlsoNew here turns AutoFileAlsoNew on, and the flag is then removed by
			// the reduction below. Clearing AutoFileAlsoNew is only possible through its own
			// setter.
			if ((m_AutoProjectType & LlProject.FileAlsoNew) == LlProject.FileAlsoNew) AutoFileAlsoNew = true;
			if ((m_AutoProjectType & (LlProject.List | LlProject.Card | LlProject.Label | LlProject.Address | LlProject.Table)) == LlProject.Label)
			{
				m_AutoProjectType = LlProject.Label;
			}
			else if ((m_AutoProjectType & (LlProject.List | LlProject.Card | LlProject.Label | LlProject.Address | LlProject.Table)) == LlProject.Card)
			{
				m_AutoProjectType = LlProject.Card; ;
			}
			else if ((m_AutoProjectType  & (LlProject.List | LlProject.Card | LlProject.Label | LlProject.Address | LlProject.Table)) == LlProject.List)
			{
				m_AutoProjectType = LlProject.List;
			}
		} 
		}

		/// <summary>
		/// Determines if it is allowed to create a new project file in databound mode.
		/// </summary>
		/// <remarks>True allows the user to create a new project file in the designer. False opens the create new dialog on startup, but if the user presses OK or Exit in this dialog, program execution continues normally.</remarks>
		[LlCategory(CategoryData), Description("Determines if it is allowed to create a new project file in databound mode."), DefaultValue(true)]
		public bool AutoFileAlsoNew { get { return m_AutoFileAlsoNew; } set { m_AutoFileAlsoNew = value; } }

		/// <summary>
		/// Determines if the the print-options dialog should be displayed in databound mode.
		/// </summary>
		/// <remarks>Default is true.</remarks>
		[LlCategory(CategoryData), Description("Determines if the the print-options dialog should be displayed in databound mode."), DefaultValue(true)]
		public bool AutoShowPrintOptions { get { return m_AutoShowPrintOptions; } set { m_AutoShowPrintOptions = value; } }

		/// <summary>
		/// Determines if a file selection dialog should be displayed in databound mode.
		/// </summary>
		[LlCategory(CategoryData), Description("Determines if a file selection dialog should be displayed in databound mode."), DefaultValue(true)]
		public bool AutoShowSelectFile { get { return m_AutoShowSelectFile; } set { m_AutoShowSelectFile = value; } }

		/// <summary>
		/// File name of the last loaded List &amp; Label project file.
		/// </summary>
		/// <remarks>This property denotes the last successfully loaded file. If you want to set a .lst file from C#, please set the DesignerFile property.</remarks>
		[ Browsable(false)]
		public string LastDesignerFile
		{
			get
			{
				string val;
				// The last file is read per process name under the current user's registry key.
				string subKey = string.Format(@"Software\evrilix\CMBTLL\{0}", System.Diagnostics.Process.GetCurrentProcess().ProcessName);
				using (Microsoft.Win32.RegistryKey lastUsedFilesKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey))
				{
					// No key or no value yet: no file has been loaded.
					object lastFile = (lastUsedFilesKey != null) ? lastUsedFilesKey.GetValue("LastFile") : null;
					val = (lastFile != null) ? lastFile.ToString() : null;
				}
				return val;
			}
		}
		// PUBLIC METHODS

		/// <summary>
		/// Sets the data source and the data member used for data binding.
		/// </summary>
		/// <remarks>DataBinding can also be implemented in the DefineFields and DefineVariables event.</remarks>
		public virtual void SetDataBinding(object dataSource, string dataMember)
		{
			this.DataSource = dataSource;
			this.DataMember = dataMember;
		}

		/// <summary>
		/// Define the variables and fields of a bound data set.
		/// </summary>
		/// <remarks>This method is called when (data binding mode) and a dataSource is specified. While defining all variables of a dataSource, this method can also create all master/detail relevant fields that are needed to build master detail reports. Variables can be computed in the event band.</remarks>
		protected virtual void DefineBoundData()
		{
			// Nothing is defined in the Visual Studio designer, and nothing without a DataMember
			// and a source.
			if (!DesignMode)
			{
				if (m_DataMember != null && m_DataMember.Length > 0 && m_DataSource != null)
				{

					int progressPercent = 0;
					int userData = 0;
					bool lastRecord = false;
					DefineElementsEventArgs eventArgs;
					InitDataBinding(DesignMode);
					ChartFields.Clear();
					Variables.Clear();
					eventArgs = new DefineElementsEventArgs(userData, true, progressPercent, lastRecord, false);
					OnAutoDefineVariables(eventArgs);
					Fields.Clear();
					eventArgs = new DefineElementsEventArgs(userData, true, progressPercent, lastRecord, false);
					OnAutoDefineFields(eventArgs);
				} 
			}

		}

		/// <summary>
		/// This design path is for bound data. DataSet or DataViewManager sources in master/detail
		/// list mode use the table-based path. Anything else defines elements from the first record
		/// through SimpleDesign. IsAutoDefineMode is always cleared in finally, so a later unbound
		/// call does not route to Auto* handlers.
		/// </summary>
		protected virtual void AutoDesign(string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			Fields.Clear();
			Variables.Clear();
			try
			{
				if (AdvancedDataBinding && (DataSource is DataSet || DataSource is DataViewManager) &&
					VerifyProjectType(projectType, LlProject.List) && AutoMasterMode != LlAutoMasterMode.None)
				{
					AdvancedAutoDesign(designerTitle, projectType, projectFile, showFileSelect);
					// The table declarations are cleared after the designer closes, so they do not
					// carry into a later print of a different source.
					Core.LlDbAddTable(null);
				}
				else
				{
					IsAutoDefineMode = true;
					// InitDataBinding with true tolerates an empty source, so a layout can be
					// designed without data.
					InitDataBinding(true);
					SimpleDesign(null, (IntPtr)GetActiveWindow(), designerTitle, projectType, projectFile, showFileSelect);
				}
			}
			finally
			{
				IsAutoDefineMode = false;
			}
		}

		/// <summary>
		/// This is the print counterpart of AutoDesign. The auto mode flag is set before either
		/// path, since SimplePrint routes its define events on it.
		/// </summary>
		protected virtual void AutoPrint(LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, IntPtr windowHandle, string dialogTitle, bool showPrintOptions, string tempPath)
		{
			try
			{
				IsAutoDefineMode = true;
				if (AdvancedDataBinding  && (DataSource is DataSet || DataSource is DataViewManager) &&
					VerifyProjectType(projectType, LlProject.List) && AutoMasterMode != LlAutoMasterMode.None)
				{
					AdvancedAutoPrint(projectFile, showFileSelect, printMode, boxType, windowHandle, dialogTitle, showPrintOptions, tempPath);
					// The table declarations are cleared after the print.
					Core.LlDbAddTable(null);
				}
				else
				{
					InitDataBinding(false);
					// The dialog title is passed as null here, so AutoDialogTitle does not reach
					// the box or dialogs on this path.
					SimplePrint(null, projectType, projectFile, showFileSelect, printMode, boxType, windowHandle, null, showPrintOptions, tempPath);
				}
			}
			finally
			{
				IsAutoDefineMode = false;
			}
		}

		/// <summary>
		/// This declares an element by type only, with a placeholder value: the current time,
		/// false, 0 or an empty string. The engine uses it to infer the type. Unlisted types,
		/// including byte and unsigned types, become strings.
		/// </summary>
		public void DefineSchemaElement(string name, Type dataType, bool asFields)
		{
			object value;
			if (dataType == typeof(DateTime))
			{
				value = System.DateTime.Now;
			}
			else if (dataType == typeof(Boolean))
			{
				value = false;
			}
			else if (dataType == typeof(Int16) || dataType == typeof(Int32) || dataType == typeof(Int64) || dataType == typeof(Single) || dataType == typeof(Double) || dataType == typeof(Decimal))
			{
				value = 0;
			}
			else
			{
				value = string.Empty;
			}
			if (asFields)
			{
				Fields.Add(name, value);
			}
			else
			{
				Variables.Add(name, value);
			}
		}

		/// <summary>
		/// This creates the record enumerator and moves to the first record. An empty source fails
		/// at print but is allowed at design.
		/// </summary>
		private void InitDataBinding(bool isDesignMode)
		{
			m_MasterSource = new LlDataSource(m_DataSource, m_DataMember);
			m_MasterSourceEnumerator = (LlDataSourceEnumerator)m_MasterSource.GetEnumerator();
			if (! m_MasterSourceEnumerator.MoveNext() && !isDesignMode)
			{
				throw new LL_NoData_Exception("Database contains no data or is not accessible.");
			}
		}

		/// <summary>
		/// Auto variable definition. A new-page event fires first. For labels and cards each call
		/// defines the current master record and then advances, so IsLastRecord is true once the
		/// source is exhausted. In AsVariables mode the master row is defined without advancing,
		/// since the field side moves to the next master.
		/// </summary>
		private void OnAutoDefineVariables(DefineElementsEventArgs e)
		{
			this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(e.IsDesignMode));
			if (this.AutoProjectType == LlProject.Card || this.AutoProjectType == LlProject.Label)
			{
				this.DefineMasterRow(e.IsDesignMode, false, e.ProgressPercent);
				if (!e.IsDesignMode)
				{
					e.IsLastRecord = !m_MasterSourceEnumerator.MoveNext();
				}
			}
			else if (AutoMasterMode == LlAutoMasterMode.AsVariables)
			{
				this.DefineMasterRow(e.IsDesignMode, false, e.ProgressPercent);
			}
		}

		/// <summary>
		/// Auto field definition for one line. Non-DataSet sources and mode None define the current
		/// record as fields. AsFields adds its detail rows. AsVariables prints all detail rows of
		/// the current master, then moves to the next master and restarts the project for it.
		/// </summary>
		private void OnAutoDefineFields(DefineElementsEventArgs e)
		{
			this.OnAutoDefineNewLine(new AutoDefineNewLineEventArgs(e.IsDesignMode));
			if (!(DataSource is DataSet))
			{
				this.DefineMasterRow(e.IsDesignMode, true, e.ProgressPercent);
			}
			else
			{
				switch (AutoMasterMode)
				{
					case LlAutoMasterMode.None:
						this.DefineMasterRow(e.IsDesignMode, true, e.ProgressPercent);
						break;
					case LlAutoMasterMode.AsFields:
						this.DefineMasterRow(e.IsDesignMode, true, e.ProgressPercent);
						this.DefineDetailRows(e.IsDesignMode, true, e.ProgressPercent);
						break;
					case LlAutoMasterMode.AsVariables:
						this.DefineDetailRows(e.IsDesignMode, true, e.ProgressPercent);
						if (!e.IsDesignMode)
						{
							// The next master row exists. The current table is finished, the
							// project is reset, variables for the new master are defined and
							// printed, and the method calls itself to supply the new master's
							// first details. The nested IsLastRecord is passed up.
							bool keepLooping = m_MasterSourceEnumerator.MoveNext();
							if (keepLooping)
							{
								while ( Core.LlPrintFields() == LL_RESULT_PAGEEND_MANUALFLUSH )
								{
									this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(e.IsDesignMode));
									Core.LlPrint();
								}
								while ( Core.LlPrintFieldsEnd() == LL_RESULT_PAGEEND_MANUALFLUSH )
								{
									this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(e.IsDesignMode));
								}
								Core.LlPrintResetProjectState();
								this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(e.IsDesignMode));
								// IsDesignMode is passed in the IsLastRecord position. At print
								// time that is false, so it does not end the caller's loop early.
								this.OnAutoDefineVariables(new DefineElementsEventArgs(e.UserData, e.IsDesignMode, e.ProgressPercent, e.IsDesignMode, false));
								while ( !Core.LlPrint() )
								{
									this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(e.IsDesignMode));
								}
								DefineElementsEventArgs eventArgs = new DefineElementsEventArgs(e.UserData, e.IsDesignMode, e.ProgressPercent, e.IsDesignMode, false);
								this.OnAutoDefineFields(eventArgs);
								e.IsLastRecord = eventArgs.IsLastRecord;
							}
							else
							{
								e.IsLastRecord = !keepLooping;
							}
						}
						break;
					default:
						break;
				}
			}
			if (!e.IsDesignMode)
			{
				// In AsFields and None modes each call uses one master record, and the next call
				// starts with the following one.
				if ((AutoMasterMode == LlAutoMasterMode.AsFields) || (AutoMasterMode == LlAutoMasterMode.None))
				{
					e.IsLastRecord = !m_MasterSourceEnumerator.MoveNext();
				}
			}
		}

		/// <summary>
		/// This defines the current master record. Advanced binding uses the underlying DataRow,
		/// prefixed with its table name. It becomes fields only for list projects; otherwise it
		/// becomes variables. Without a row it falls back to the record's items plus those of its
		/// parent records.
		/// </summary>
		private void DefineMasterRow(bool isDesignMode, bool asFields, int progressPercent)
		{
			DataRow masterRow = AdvancedDataBinding ? m_MasterSourceEnumerator.GetCurrentRow(isDesignMode) : null;
			if (masterRow != null)
			{
				if (asFields && this.AutoProjectType == LlProject.List)
				{
					this.Fields.AddFromDataRow(masterRow, masterRow.Table.TableName, AutoDefineField);
				}
				else
				{
					this.Variables.AddFromDataRow(masterRow, masterRow.Table.TableName, AutoDefineVariable);
				}
				return;
			}

			LlDataRecord masterRecord = (LlDataRecord)m_MasterSourceEnumerator.Current;
			this.DefineRecord(isDesignMode, asFields, masterRecord, progressPercent);
			LlDataSource parentRows = masterRecord.GetParentRows();
			if ( parentRows != null )
			{
				foreach (LlDataRecord record in parentRows)
				{
					this.DefineRecord(isDesignMode, asFields, record, progressPercent);
				}
			}
		}

		/// <summary>
		/// This defines detail records depth first. The first pass only checks whether any detail
		/// has children. If none does, this is the last batch, and each detail but the last is
		/// printed straight away with LlPrintFields, following page flushes. The last detail is
		/// left defined for the caller's own LlPrintFields.
		/// </summary>
		private void RecursivelyDefineDetailRows(bool isDesignMode, bool asFields, int progressPercent, LlDataSource DetailSource)
		{
			bool isLastBatch = true;
			if (DetailSource != null)
			{
				LlDataSourceEnumerator detailEnumerator = (LlDataSourceEnumerator)DetailSource.GetEnumerator();
				bool keepLooping = detailEnumerator.MoveNext();

				while (keepLooping)
				{
					this.DefineRecord(isDesignMode, true, (LlDataRecord)detailEnumerator.Current, progressPercent);
					LlDataRecord currentRecord = (LlDataRecord)detailEnumerator.Current;
					LlDataSource childRows = currentRecord.GetChildRows();
					if (childRows != null && childRows.GetEnumerator().MoveNext())
						isLastBatch = false;
					keepLooping = detailEnumerator.MoveNext();
				}

				detailEnumerator = (LlDataSourceEnumerator)DetailSource.GetEnumerator();
				keepLooping = detailEnumerator.MoveNext();
				while (keepLooping)
				{
					LlDataRecord currentRecord = (LlDataRecord)detailEnumerator.Current;
					LlDataSource childRows = currentRecord.GetChildRows();
					if (childRows != null)
						RecursivelyDefineDetailRows(isDesignMode, asFields, progressPercent, childRows);
					// A record is defined again after its children, so its own values are current
					// when the line is printed, not those of a child.
					this.DefineRecord(isDesignMode, true, (LlDataRecord)detailEnumerator.Current, progressPercent);

					keepLooping = detailEnumerator.MoveNext();
					if (!isDesignMode)
					{
						if (keepLooping)
						{
							if (isLastBatch)
							{
								while (Core.LlPrintFields() == LL_RESULT_PAGEEND_MANUALFLUSH)
								{
									this.OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(isDesignMode));
									Core.LlPrint();
								}
							}
						}					
					}
				}
			}
		}

		private void DefineDetailRows(bool isDesignMode, bool asFields, int progressPercent)
		{
			LlDataRecord masterRecord = (LlDataRecord)m_MasterSourceEnumerator.Current;
			LlDataSource DetailSource = masterRecord.GetChildRows();
			this.RecursivelyDefineDetailRows(isDesignMode, asFields, progressPercent, DetailSource);
		}

		/// <summary>
		/// This adds each item of a record with the record's prefix. The AutoDefine event may
		/// rename, change or suppress it. As fields, "LL.TableName" is set to the prefix without
		/// dots after every item, so the layout can tell which table a line comes from.
		/// </summary>
		private void DefineRecord(bool isDesignMode, bool asFields, LlDataRecord record, int progressPercent)
		{
			foreach (LlDataItem item in record)
			{
				if (asFields)
				{
					if (this.AutoDefineField != null)
					{
						AutoDefineElementEventArgs eventArgs = new AutoDefineElementEventArgs(isDesignMode, item.Name, item.Value, 0);
						this.OnAutoDefineField(eventArgs);
						if (!eventArgs.Suppress)
						{
							this.Fields.Add(record.Prefix + eventArgs.Name, eventArgs.Value);
							// progressPercent is a by-value parameter, so the handler's value only
							// lasts for the rest of this call.
							progressPercent = eventArgs.ProgressPercent;
						}
					}
					else
					{
						this.Fields.Add(record.Prefix + item.Name, item.Value);
					}
					string sTableName = record.Prefix.Replace(".", string.Empty);
					this.Fields.Add("LL.TableName", sTableName);
				}
				else
				{
					if (this.AutoDefineVariable != null)
					{
						AutoDefineElementEventArgs eventArgs = new AutoDefineElementEventArgs(isDesignMode, item.Name, item.Value, 0);
						this.OnAutoDefineVariable(eventArgs);
						if (!eventArgs.Suppress)
						{
							this.Variables.Add(record.Prefix + eventArgs.Name, eventArgs.Value);
							progressPercent = eventArgs.ProgressPercent;
						}
					}
					else
					{
						this.Variables.Add(record.Prefix + item.Name, item.Value);
					}
				}
			}
		}

		protected virtual void OnDefineVariables(DefineElementsEventArgs e)
		{
			if (this.DefineVariables != null)
			{
				this.DefineVariables(this, e);
			}
		}

		protected virtual void OnDefineFields(DefineElementsEventArgs e)
		{
			if(this.DefineFields != null)
			{
				this.DefineFields(this, e);
			}
		}
		
		protected virtual void OnDefinePrintOptions(EventArgs e)
		{
			if (this.DefinePrintOptions != null)
			{
				this.DefinePrintOptions(this, e);
			}
		}
		
		protected virtual void OnFailsFilter(EventArgs e)
		{
			if (this.FailsFilter != null)
			{
				this.FailsFilter(this, e);
			}
		}

		protected virtual void OnDrawUserObject(DrawUserObjectEventArgs e)
		{
			if (this.DrawUserObject != null)
			{
				this.DrawUserObject(this, e);
			}
		}

		protected virtual void OnEditUserObject(EditUserObjectEventArgs e)
		{
			if (this.EditUserObject != null)
			{
				this.EditUserObject(this, e);
			}
		}
		
		protected virtual void OnShowHelp(ShowHelpEventArgs e)
		{
			if (this.ShowHelp != null)
			{
				this.ShowHelp(this, e);
			}
		}

		protected virtual void OnEnableMenu(EnableMenuEventArgs e)
		{
			if (this.EnableMenu != null)
			{
				this.EnableMenu(this, e);
			}
		}

		protected virtual void OnModifyMenu(ModifyMenuEventArgs e)
		{
			if (this.ModifyMenu != null)
			{
				this.ModifyMenu(this, e);
			}
		}

		protected virtual void OnSelectMenu(SelectMenuEventArgs e)
		{
			if (this.SelectMenu != null)
			{
				this.SelectMenu(this, e);
			}
		}

		protected virtual void OnViewerButtonState(ViewerButtonStateEventArgs e)
		{
			if (this.ViewerButtonState != null)
			{
				this.ViewerButtonState(this, e);
			}
		}

		protected virtual void OnViewerButtonClicked(ViewerButtonClickedEventArgs e)
		{
			if (this.ViewerButtonClicked != null)
			{
				this.ViewerButtonClicked(this, e);
			}
		}

		protected virtual void OnVariableHelpText(VariableHelpTextEventArgs e)
		{
			if (this.VariableHelpText != null)
			{
				this.VariableHelpText(this, e);
			}
		}

		protected virtual void OnExpressionError(ExpressionErrorEventArgs e)
		{
			if (this.ExpressionError != null)
			{
				this.ExpressionError(this, e);
			}
		}
		
		protected virtual void OnEvaluate(EvaluateEventArgs e)
		{
			if (this.Evaluate != null)
			{
				this.Evaluate(this, e);
			}
		}

		protected virtual void OnChangeDCPropertiesCreate(ChangeDCPropertiesCreateEventArgs e)
		{
			if (this.ChangeDCPropertiesCreate != null)
			{
				this.ChangeDCPropertiesCreate(this, e);
			}
		}

		protected virtual void OnChangeDCPropertiesPage(ChangeDCPropertiesPageEventArgs e)
		{
			if (this.ChangeDCPropertiesPage != null)
			{
				this.ChangeDCPropertiesPage(this, e);
			}
		}

		protected virtual void OnChangeDCPropertiesDoc(ChangeDCPropertiesDocEventArgs e)
		{
			if (this.ChangeDCPropertiesDoc != null)
			{
				this.ChangeDCPropertiesDoc(this, e);
			}
		}

		protected virtual void OnInfoMeter(InfoMeterEventArgs e)
		{
			if (this.InfoMeter != null)
			{
				this.InfoMeter(this, e);
			}
		}
		protected virtual void OnPrintJobInfo(PrintJobInfoEventArgs e)
		{
			if(PrintJobInfo!=null)
			{
				PrintJobInfo(this, e);
			}
		}

		protected virtual void OnDrawTableLine(DrawTableLineEventArgs e)
		{
			if (this.DrawTableLine != null)
			{
				this.DrawTableLine(this, e);
			}
		}

		protected virtual void OnDrawTableField(DrawTableFieldEventArgs e)
		{
			if (this.DrawTableField != null)
			{
				this.DrawTableField(this, e);
			}
		}

		protected virtual void OnDrawProject(DrawProjectEventArgs e)
		{
			if (this.DrawProject != null)
			{
				this.DrawProject(this, e);
			}
		}

		protected virtual void OnDrawPage(DrawPageEventArgs e)
		{
			if (this.DrawPage != null)
			{
				this.DrawPage(this, e);
			}
		}

		protected virtual void OnDrawObject(DrawObjectEventArgs e)
		{
			if (this.DrawObject != null)
			{
				this.DrawObject(this, e);
			}
		}

		protected virtual void OnHostPrinter(HostPrinterEventArgs e)
		{
			if (this.HostPrinter != null)
			{
				this.HostPrinter(this, e);
			}
		}

		protected virtual void OnAutoDefineVariable(AutoDefineElementEventArgs e)
		{
			if (this.AutoDefineVariable != null)
			{
				this.AutoDefineVariable(this, e);
			}
		}

		protected virtual void OnAutoDefineField(AutoDefineElementEventArgs e)
		{
			if (this.AutoDefineField != null)
			{
				this.AutoDefineField(this, e);
			}
		}

		protected virtual void OnAutoDefineTable(AutoDefineDataItemEventArgs e)
		{
			if (this.AutoDefineTable != null)
			{
				this.AutoDefineTable(this, e);
			}
		}

		protected virtual void OnAutoDefineTableRelation(AutoDefineDataItemEventArgs e)
		{
			if (this.AutoDefineTableRelation != null)
			{
				this.AutoDefineTableRelation(this, e);
			}
		}

		protected virtual void OnAutoDefineTableSortOrder(AutoDefineDataItemEventArgs e)
		{
			if (this.AutoDefineTableSortOrder != null)
			{
				this.AutoDefineTableSortOrder(this, e);
			}
		}

		protected virtual void OnAutoDefineNewLine(AutoDefineNewLineEventArgs e)
		{
			if (this.AutoDefineNewLine != null)
			{
				this.AutoDefineNewLine(this, e);
			}
		}

		protected virtual void OnAutoDefineNewPage(AutoDefineNewPageEventArgs e)
		{
			if (this.AutoDefineNewPage != null)
			{
				this.AutoDefineNewPage(this, e);
			}
		}

		#region IDesignerFunctionEnumeration Members

		DesignerFunctionCollection.DesignerFunctionEnumerator m_DesignerFunctionEnumerator = null;
		/// <summary>
		/// This hands the native side one designer function per call. The enumerator is dropped
		/// when it runs out, so the next enumeration starts from the beginning. size is ignored;
		/// count is 0 or 1.
		/// </summary>
		void IDesignerFunctionEnumeration.Next(int size, [Out] out object functions, [Out] out int count)
		{
			if (m_DesignerFunctionEnumerator == null)
				m_DesignerFunctionEnumerator = this.DesignerFunctions.GetEnumerator();
			if (m_DesignerFunctionEnumerator.MoveNext())
			{
				functions = m_DesignerFunctionEnumerator.Current;
				count = 1;
			}
			else
			{
				functions = null;
				count = 0;
				m_DesignerFunctionEnumerator = null;
			}
		}

		void IDesignerFunctionEnumeration.Skip(int value)
		{
			throw new NotSupportedException();
		}

		void IDesignerFunctionEnumeration.Reset()
		{
			throw new NotSupportedException();
		}

		IDesignerFunctionEnumeration IDesignerFunctionEnumeration.Clone()
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IDesignerObjectEnumeration Members

		DesignerObjectCollection.DesignerObjectEnumerator m_DesignerObjectEnumerator = null;
		/// <summary>
		/// This works like the function enumeration but for designer objects: one item per call,
		/// and the enumerator is reset on exhaustion.
		/// </summary>
		void IDesignerObjectEnumeration.Next(int size, [Out] out object functions, [Out] out int count)
		{
			if (m_DesignerObjectEnumerator == null)
				m_DesignerObjectEnumerator = this.DesignerObjects.GetEnumerator();
			if (m_DesignerObjectEnumerator.MoveNext())
			{
				functions = m_DesignerObjectEnumerator.Current;
				count = 1;
			}
			else
			{
				functions = null;
				count = 0;
				m_DesignerObjectEnumerator = null;
			}
		}

		void IDesignerObjectEnumeration.Skip(int value)
		{
			throw new NotSupportedException();
		}

		void IDesignerObjectEnumeration.Reset()
		{
			throw new NotSupportedException();
		}

		IDesignerObjectEnumeration IDesignerObjectEnumeration.Clone()
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
